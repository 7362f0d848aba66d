/*
 * Runs the candle puzzle. Each frame it counts the child Candles that have been destroyed and
 * spins the Rotate component faster for each one. Once none remain it sets the save flag, starts
 * the success cutscene and destroys itself.
 */
using UnityEngine;

public class CandleHolder : MonoBehaviour
{
    Candle[] candles;
    Rotate rotate;
    public float speedBoost = 6f;
    public Cutscene successCutscene;

    // Use this for initialization
    void Start()
    {
        // The candle list is gathered once, so candles added later are not counted.
        candles = GetComponentsInChildren<Candle>();
        rotate = GetComponent<Rotate>();
    }

    // Update is called once per frame
    void Update()
    {
        float spd = 0f;
        bool actuallyPlaying = false;
        foreach (Candle c in candles)
        {
            // Unity's null check is true for destroyed candles: two destroyed with speedBoost 6
            // gives a speed of 12.
            if (!c)
            {
                spd += speedBoost;
            }
            else
            {
                actuallyPlaying = true;
            }
        }

        // End candle puzzle if there's nothing left playing
        if(!actuallyPlaying)
        {
            GlobalHub.Instance.GetSave().SetFlag("GALLERY_CANDLES_SNUFFED", true);
            GlobalHub.Instance.SetCutscene(successCutscene);
            // Destroying the holder stops this check from firing the cutscene again on later
            // frames.
            Destroy(gameObject);
        }

        rotate.speed = spd;
    }
}
