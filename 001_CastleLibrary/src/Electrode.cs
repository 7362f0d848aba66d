/*
 * An electrode that lights up when whacked and records when it was hit among all electrodes, using
 * a static counter they all share. Update fades the parent Tint colour and the hum's volume and
 * pitch toward their on or off values. Deactivate resets this electrode and the shared counter.
 */
using UnityEngine;

public class Electrode : Whackable, ListenTo
{
    private bool activated;
    public Color offColor;
    public Color onColor;
    public AudioSource activateSFX;
    public GameObject lightObj;
    public float maxVol = 0.2f;
    private float basePitch;
    [Range(1, 4)]
    public int orderCorrect;
    private int orderHit = -1;
    /// <summary>
    /// Shared by every Electrode; the next whack takes this number, so the third hit overall
    /// records 3.
    /// </summary>
    private static int orderCurrent = 1;

    void Start()
    {
        basePitch = activateSFX.pitch;
    }

    void Update()
    {
        Tint tint = GetComponentInParent<Tint>();
        tint.tint = Color.Lerp(tint.tint, activated ? onColor : offColor, 5f * Time.deltaTime);
        activateSFX.volume = Mathf.Lerp(activateSFX.volume, activated ? maxVol : 0f, 3f * Time.deltaTime);
        activateSFX.pitch = Mathf.Lerp(activateSFX.pitch, activated ? basePitch : 0.25f, 3f * Time.deltaTime);

        tint.Apply();
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        activated = true;

        orderHit = orderCurrent;
        // A second whack on the same electrode also takes a new number and overwrites the old one.
        orderCurrent++;

        lightObj.SetActive(true);
        GetComponentInChildren<SquishNStretch>().enabled = true;

        return true;
    }

    public bool Correct()
    {
        return orderHit == orderCorrect;
    }

    new public void Deactivate()
    {
        // Resets the counter for all electrodes, not just this one.
        orderCurrent = 1; // Reset order
        orderHit = -1;

        activated = false;

        lightObj.SetActive(false);
        GetComponentInChildren<SquishNStretch>().enabled = false;
    }

    public bool IsActivated()
    {
        return activated;
    }
}
