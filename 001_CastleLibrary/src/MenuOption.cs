/*
 * Base class for a menu entry; subclasses define OnSelect, whose result tells Menu whether to play
 * the select sound.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class MenuOption : MonoBehaviour
{
	//References
	public bool changesColor;
	public Color regularColor = Color.blue;
	public Color selectColor = Color.red;
	public TextMeshProUGUI text;
	protected MaskableGraphic BG; 
	
	public Timer selectTimer = new Timer(10);

	public abstract bool OnSelect();

	public bool HandleSelect()
	{
		selectTimer.Reset();
		return OnSelect();
	}

	public virtual void Open()
	{
		
	}

	public MaskableGraphic GetBG()
	{
		return BG;
	}

	/// <summary>
	/// Public so CursorPage can call it to find BG before reading it; ending selectTimer makes the
	/// option start unselected.
	/// </summary>
	public void Awake()
	{
		BG = GetComponentInChildren<MaskableGraphic>();
		if (!BG)
		{
			Debug.LogError("Menu Option is missing BG image! Will not function", this);
		}
		selectTimer.End();
	}

	public void Update()
	{

	}
}
