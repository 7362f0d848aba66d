/*
 * Drives the alpha of the attached UI graphic each frame from a Timer sized fullTime plus fadeTime
 * ticks. Show and ShowConstant start a fresh timer. Hide moves its counter to fullTime so only the
 * fade-out tail remains. Update maps the counter to an alpha capped at maxAlpha.
 */
using UnityEngine;

public class UIElementFade : MonoBehaviour
{
    public int fullTime;
    public int fadeTime;
    private Timer timer;

    private bool constant;

    public float maxAlpha;
    public bool fadeIn;
    public bool activated;

    private void Awake(){
        // Created in Awake so Update always has a timer; inactive elements end it at once instead
        // of showing.
        timer = new Timer(fullTime + fadeTime);
        if(activated){
            Show();
        }else{
            timer.End();
        }
    }

    void Update() {
        timer.Update();
        
        Color c = GetComponent<UnityEngine.UI.MaskableGraphic>().color;
        float alpha;
        if(constant){
            alpha = maxAlpha;
        }else if(fadeIn){
            float fadeInTicksLeft = Mathf.Clamp(fadeTime-timer.GetCounter(), 0, fadeTime);
            alpha = maxAlpha*(((float)fullTime+(float)fadeTime - timer.GetCounter() - fadeInTicksLeft)/(float)fadeTime);
        }else{
            // With fullTime 60 and fadeTime 20, a counter of 70 gives 10/20, half of maxAlpha;
            // counters below 60 give a ratio above 1, which is clamped.
            alpha = maxAlpha*(((float)fullTime+(float)fadeTime - timer.GetCounter())/(float)fadeTime);
        }
        c.a = Mathf.Clamp(alpha, 0, maxAlpha);
        GetComponent<UnityEngine.UI.MaskableGraphic>().color = c;
        
    }

    bool hidden = true;
    public void Show(){
        timer = new Timer(fullTime + fadeTime);
        timer.Reset();
        hidden = false;
    }

    public void ShowConstant(){
        Show();
        constant = true;
    }

    public void Hide(){
        // Stops repeat calls from rewinding a fade already under way.
        if(hidden) return;
        timer.SetCounter(fullTime);
        constant = false;
        hidden = true;
    }

    public bool IsConstant(){
        return constant;
    }
}
