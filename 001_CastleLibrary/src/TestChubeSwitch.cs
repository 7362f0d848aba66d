/*
 * Switch that records the order in which it was whacked and reports itself correct when that
 * position matches orderCorrect. A static counter shared by all switches hands out positions 1, 2,
 * 3 and so on; Deactivate resets that counter to 1 and clears this switch.
 */
using UnityEngine;

public class TestChubeSwitch : Whackable, ListenTo
{
    private static int orderCurrent = 1;
    private int orderHit = -1;
    private bool activated;

    public Color offColor, onColor;
    public Tint tint;
    public AudioSource activateSFX;
    public GameObject glowObj;
    [Range(1, 4)]
    public int orderCorrect;

    private void Update()
    {
        // Tint eases toward onColor or offColor at rate 5 per second.
        tint.tint = Color.Lerp(tint.tint, activated ? onColor : offColor, 5 * Time.deltaTime);
        tint.Apply();

    }

    override protected bool HandleWhack(WhackType type, GameObject source)
    {
        activated = true;
        // Whacking the same switch again overwrites its position with the later one.
        orderHit = orderCurrent;
        orderCurrent++;
        glowObj.SetActive(true);
        activateSFX.Play();
        return true;
    }

    public bool Correct()
    {
        return orderHit == orderCorrect;
    }

    public void Deactivate()
    {
        orderCurrent = 1;
        orderHit = -1;
        activated = false;
        glowObj.SetActive(false);
    }

    public bool IsActivated()
    {
        return activated;
    }
}
