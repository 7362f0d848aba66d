/*
 * Checks every pair each frame. When all pairs have both tiles flipped it starts the activation
 * cutscene once. An empty pairs array also counts as all flipped.
 */
using UnityEngine;

public class TilePairListener : TwoState
{
    public TilePair[] pairs;
    public Cutscene activateCutscene;

    /// <summary>
    /// Cleared on either state load and on enable, so the cutscene can play again.
    /// </summary>
    private bool activated = false;

    protected override void LoadStateA()
    {
        activated = false;
    }

    protected override void LoadStateB()
    {
        activated = false;
    }

    public void OnEnable()
    {
        activated = false;
    }

    // Update is called once per frame
    void Update()
    {
        int oneFlippedCount = 0;
        int bothFlippedCount = 0;

        foreach (TilePair p in pairs)
        {
            if (p.BothFlipped())
                bothFlippedCount++;
            else if (p.OneFlipped())
                oneFlippedCount++;
        }

        if (bothFlippedCount == pairs.Length && !activated)
        {
            activated = true;
            GlobalHub.Instance.SetCutscene(activateCutscene);
            return;
        }

        // One half-flipped pair is allowed. A second one unflips every half-flipped pair.
        // Tile.Unflip only starts each tile's delay, and IsFlipped stays false while it runs, so
        // the pairs leave these counts.
        if (oneFlippedCount > 1)
        {
            //fail state
            foreach (TilePair p in pairs)
            {
                if (!p.BothFlipped() && p.OneFlipped())
                {
                    p.Unflip();

                    if (!StockSFX.Instance.jingleBad.isPlaying)
                        StockSFX.Instance.jingleBad.Play();
                }
            }
        }
    }
}
