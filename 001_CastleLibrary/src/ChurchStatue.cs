/*
 * A statue that turns a quarter turn on each whack and reports whether it now faces its correct
 * position.
 */
using UnityEngine;

public class ChurchStatue : Whackable, ListenTo
{
    [Range(0, 3)]
    public int start;
    [Range(0, 3)]
    public int correct;
    private int curr;
    Quaternion targetRot;

    void Start()
    {
        curr = start;
    }

    void Update()
    {
        // curr 0 to 3 maps to 0, 90, 180 or 270 degrees around Y; for example, curr 3 gives 270.
        // The statue eases toward that angle.
        targetRot = Quaternion.Euler(0f, curr * (360 / 4), 0f);
        transform.localRotation = Quaternion.Lerp(transform.localRotation, targetRot, 4f * Time.deltaTime);
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        // Wraps 3 back to 0.
        curr = (curr + 1) % 4;
        GetComponentInChildren<AudioSource>().Play();
        return true;
    }

    public bool Correct()
    {
        return curr == correct;
    }
}
