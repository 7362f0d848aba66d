/*
 * Lowers its body and raises it again over one run of the drop timer, which starts when the
 * trigger fires while no run is active.
 */
using UnityEngine;

public class GhostUFO : Trigger {
    public GameObject body;
    public float range = 8f;
    private Timer dropTimer = new Timer(120f);

    public void Update() {
        dropTimer.Update();
        float percent = 0f;
        if(dropTimer.Active()) {
            float easePercent = CastleLibrary.EaseInAndOut(dropTimer.GetPercent());
            // For eased value e, the drop is 0.5 − clamp(|0.5 − e| − 0.25, 0, 0.5): 0.25 at e of 0
            // or 1, and 0.5 from e 0.25 to 0.75. With range 8 that is 2 units down, then 4.
            float opp = Mathf.Clamp(Mathf.Abs(.5f - easePercent) - .25f, 0f, .5f);
            percent = (.5f - opp);
        } 
        body.transform.localPosition = new Vector3(0f, -percent * range, 0f);
    }

    protected override void OnTrigger() {
        if(!dropTimer.Active())
            dropTimer.Reset();
    }

}
