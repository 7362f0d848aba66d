using UnityEngine;

/// <summary>
/// Holds one line of dialog and the timers that decide when it may advance.
/// </summary>
public class Textbox{
	private string text;
	// set to true to continue to next text
	private bool textEnded = false;
	// set to true to skip to next text on pressing confirm
	private bool interruptable;
	//timer os dome text
	private Timer textTimer = new Timer(0);
	// text timer after done
	private Timer textEndTimer = new Timer(60);
	
	public Textbox(string text, bool interruptable){
		this.interruptable = interruptable;
		this.text = text;
	}
	
	//getter
	public string GetText(){
		return text;
	}

	/// <summary>
	/// Both timers must be ticked every frame or Finished never becomes true.
	/// </summary>
	public void Update(){
		textTimer.Update();
		// The text ends once its timer has run out, and the end timer starts then.
		if(!textEnded && !textTimer.Active()){
			textEnded = true;
			textEndTimer.Reset();
		}
		textEndTimer.Update();
	}
	
	public bool Finished(){
		// Finished only once the text is marked ended and the 60-tick end timer has also run out.
		return textEnded && !textEndTimer.Active();
	}

	public bool IsInterruptable(){
		return interruptable;
	}
}
