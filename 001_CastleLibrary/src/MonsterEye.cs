/*
 * Eye that opens on activation and, if tracks is set, turns toward the player while the player's x
 * is greater than its own. Deactivate only closes it and leaves activated unchanged.
 */
using UnityEngine;
public class MonsterEye : Activation
{
    public GameObject playerTracker;
    public float minY = 60;
    public float maxY = 100;
    public bool tracks = true;
    override public void Activate()
    {
        if (tracks)
            activated = true;
        GetComponentInChildren<Animator>().Play("Open");
        GetComponent<AudioSource>().Play();
    }
    override public void Deactivate()
    {
        GetComponentInChildren<Animator>().Play("Close");
        GetComponent<AudioSource>().Play();
    }
    public void Update()
    {
        if (activated)
        {
            Vector3 track = GlobalHub.Instance.player.transform.position;
            // Both heights are flattened, so the look rotation gives only a yaw.
            track.y = 0;
            Vector3 current = transform.position;
            current.y = 0;
            if (track.x > current.x)
            {
                Quaternion rot = Quaternion.LookRotation(track - current, Vector3.up);
                Vector3 euler = rot.eulerAngles;
                // Yaw is clamped in eulerAngles degrees from 0 to 360: with the defaults, 30
                // becomes 60 and 120 becomes 100.
                if (euler.y < minY)
                {
                    euler.y = minY;
                }
                else if (euler.y > maxY)
                {
                    euler.y = maxY;
                }
                // Lerps the whole local Euler vector toward the target by a fraction of 2 times
                // deltaTime each update.
                transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, euler, 2 * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// Load states set the animation directly, with no sound.
    /// </summary>
    protected override void LoadStateA()
    {
        GetComponentInChildren<Animator>().Play("Closed");
    }
    protected override void LoadStateB()
    {
        GetComponentInChildren<Animator>().Play("Opened");
    }
}
