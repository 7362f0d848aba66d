/*
 * Breakable projectile whose scale follows timerFullScale's percent and which breaks itself when
 * timerDestroy runs out.
 */
using UnityEngine;

public class VillainProjectile : Breakable
{
    public float durFullScale;
    public float durDestroy;

    private Timer timerFullScale;
    private Timer timerDestroy;

    void Awake()
    {
        // The timers are built in Awake because the serialized durations are not yet set when
        // field initializers run.
        timerFullScale = new Timer(durFullScale);
        timerFullScale.Reset();
        timerDestroy = new Timer(durDestroy);
        timerDestroy.Reset();
    }

    void Update()
    {
        base.Update();
        timerFullScale.Update();
        timerDestroy.Update();

        // The percent is clamped to 0..1, so scale never goes negative or past 1.
        transform.localScale = new Vector3(1, 1, 1) * Mathf.Clamp(timerFullScale.GetPercent(), 0, 1);
        if (!timerDestroy.Active())
        {
            Break();
        }
    }
}
