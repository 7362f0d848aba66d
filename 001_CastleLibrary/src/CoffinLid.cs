/*
 * Bobbing coffin lids that must be touched in ascending num order; the static NUM_CURRENT, shared
 * by every lid, holds the next expected number. Touching that lid advances the count and raises
 * it, touching a higher num sinks every lid and resets the count to 1, and touching a lower num
 * only raises it again. Update eases yPositionModifier toward +rangeMove, -rangeMove or 0
 * depending on which timer runs, and UpdateChangeInPosition adds it to the bob offset within
 * ±rangeMove.
 */
using UnityEngine;

public class CoffinLid : Bob {
    /// <summary>
    /// Integer arithmetic: 120 * 8 / 3 gives 320.
    /// </summary>
    public int sinkDuration = 120 * 8 / 3;
    public float sinkSpeed = 1f;
    public float rangeMove = 2f;
    [Range(1, NUM_TOTAL)] public int num;
    private const int NUM_TOTAL = 4;

    protected Timer sinkTimer = new Timer(0);
    protected Timer raiseTimer = new Timer(0);

    protected static int NUM_CURRENT = 1;

    private float yPositionModifier;

    public void Update() {
        base.Update();

        sinkTimer.Update();
        raiseTimer.Update();

        float target = 0f;
        if (raiseTimer.Active()) {
            target = rangeMove;
        } else if(sinkTimer.Active()) {
            target = -rangeMove;
        }

        yPositionModifier = Mathf.Lerp(yPositionModifier, target, sinkSpeed * Time.deltaTime);
    }

    public override void Touch() {
        base.Touch();

        // Touches are ignored while this lid is still rising or sinking.
        if(sinkTimer.Active() || raiseTimer.Active())
            return;

        if (NUM_CURRENT < num) {
            foreach (CoffinLid cl in FindObjectsOfType<CoffinLid>()) {
                StockSFX.Instance.jingleBad.Play();
                cl.sinkTimer.Reset(sinkDuration);
                NUM_CURRENT = 1;
            }
            return;
        }

        if (NUM_CURRENT == num)
            NUM_CURRENT++;

        raiseTimer.Reset(sinkDuration);
        StockSFX.Instance.jingleGoodShort.Play();
    }

    protected override void UpdateChangeInPosition() {
        base.UpdateChangeInPosition();
        change.y += yPositionModifier;
        change.y = Mathf.Clamp(change.y, -rangeMove, rangeMove);
    }
}
