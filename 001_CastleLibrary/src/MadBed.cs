/*
 * Bed that opens a while after being alerted. Alert restarts openTimer; when that ends the Open
 * animation plays and openedTimer starts, and Close plays when openedTimer ends.
 */
using UnityEngine;
public class MadBed : MonoBehaviour
{
    private Timer openTimer = new Timer(15);
    private Timer openedTimer = new Timer(300);
    public GameObject killHitbox;
    public GameObject bounceTrigger;
    
    private void Update()
    {
        openTimer.Update();
        openedTimer.Update();
        // The kill hitbox and the bounce trigger are always in opposite states, both driven by
        // openedTimer alone.
        killHitbox.SetActive(openedTimer.Active());
        bounceTrigger.SetActive(!openedTimer.Active());

        if (openTimer.JustDeactivated())
        {
            GetComponentInChildren<Animator>().Play("Open");
            openedTimer.Reset();
        }
        if (openedTimer.JustDeactivated())
        {
            GetComponentInChildren<Animator>().Play("Close");
        }
    }
    public void Alert()
    {
        // Alerting again before the bed opens restarts the delay.
        openTimer.Reset();
    }
    public bool Opened()
    {
        return openedTimer.Active();
    }
}
