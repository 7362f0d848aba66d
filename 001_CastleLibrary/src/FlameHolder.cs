/*
 * Spawns a flame at its own position and scale, then records when and in what order that flame is
 * broken.
 */
using UnityEngine;

public class FlameHolder : MonoBehaviour, ListenTo {
    private int order;
    public Flame flame;
    public int correctOrder;
    public bool correctAlways;
    public FlameListener fl;
    /// <summary>
    /// Shared by every holder: the number of flames broken so far, handed out as each holder's
    /// order; FlameListener sets it back to 0.
    /// </summary>
    public static int CURRENT_NUM = 0;
    private Flame newFlame;
    private bool notified = false;

    public void Start() {
        Reset();
    }

    public void Reset() {
        // Replaces any flame spawned earlier and parents the new one to the current area.
        if(newFlame) Destroy(newFlame.gameObject);
        newFlame = Instantiate(flame, GlobalHub.Instance.GetArea().transform);
        newFlame.fh = this;
        newFlame.transform.localScale = transform.localScale;
        newFlame.transform.position = transform.position;
        notified = false;
    }
    
    public void Notify() {
        notified = true;
        order = CURRENT_NUM;
        CURRENT_NUM++;
        if(fl)
            fl.Notify();
    }

    public bool Correct() {
        if(correctAlways) 
            return notified;
        // The third flame broken since the counter was last 0 gets order 2, and it counts as
        // correct only when correctOrder is 2.
        return notified && order == correctOrder;
    }

}
