/*
 * Trap that, when triggered while not already withdrawing, wakes up and leaves its path. It then
 * opens a kill hitbox for a while, closes, and goes back on its path. OnTrigger starts four
 * timers, killTimer in turn starts hitboxTimer, and Update reacts to each one ending.
 */
using UnityEngine;

public class Mouth : Trigger
{
    private Timer awakeSFXTimer = new Timer(5);
    private Timer awakeTimer = new Timer(15);
    private Timer killTimer = new Timer(60);
    private Timer hitboxTimer = new Timer(30);
    /// <summary>
    /// At 280 long, this is the window in which further triggers are ignored.
    /// </summary>
    private Timer withdrawTimer = new Timer(140 * 2);
    public GameObject shadow;
    public GameObject killHitbox;
    public AudioSource awakenSFX;
    public AudioSource clampSFX;
    public ParticleSystem awakenFX;
    public ParticleSystem clampFX;
    /// <summary>
    /// All timers but hitboxTimer start together on trigger and finish in length order. SFX and
    /// impulse come at 5 and awakening at 15. The kill hitbox comes at 60 and stays for 30, and the
    /// return to the path comes at 280.
    /// </summary>
    private void Update()
    {
        awakeSFXTimer.Update();
        killTimer.Update();
        awakeTimer.Update();
        withdrawTimer.Update();
        hitboxTimer.Update();
        if (awakeSFXTimer.JustDeactivated())
        {
            awakenSFX.Play();
            // Shakes the camera with an impulse of force 16.
            GetComponentInChildren<Cinemachine.CinemachineImpulseSource>().GenerateImpulse(8 * 2);
        }
        if (awakeTimer.JustDeactivated())
        {
            shadow.SetActive(false);
            // OnPath is switched off while the mouth is out and back on at withdrawal.
            GetComponent<OnPath>().activated = false;
            awakenFX.Play();
        }
        if (killTimer.JustDeactivated())
        {
            killHitbox.SetActive(true);
            clampSFX.Play();
            clampFX.Play();
            hitboxTimer.Reset();
        }
        if (hitboxTimer.JustDeactivated())
        {
            killHitbox.SetActive(false);
        }
        // Close is requested on every update while GetPercent is above 0.75, not just once.
        if (withdrawTimer.Active() && withdrawTimer.GetPercent() > 0.75f)
        {
            GetComponentInChildren<Animator>().Play("Close");
        }
        if (withdrawTimer.JustDeactivated())
        {
            shadow.SetActive(true);
            GetComponent<OnPath>().activated = true;
            // The hitbox is forced off again here as well.
            killHitbox.SetActive(false);
        }
    }

    protected override void OnTrigger()
    {
        // Ignoring triggers while withdrawing keeps the sequence from restarting partway.
        if (!withdrawTimer.Active())
        {
            GetComponentInChildren<Animator>().Play("Awaken");
            killTimer.Reset();
            awakeTimer.Reset();
            awakeSFXTimer.Reset();
            withdrawTimer.Reset();
            // Expands the shadow projector as the mouth awakens.
            GetComponentInChildren<ProjectorSquishNStretch>().Expand();
        }
    }
}
