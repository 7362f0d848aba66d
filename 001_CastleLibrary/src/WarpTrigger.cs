/*
 * Starts a warp to an area and destination when triggered, and plays the chosen warp sound only if
 * the hub accepts the warp. GetArea and GetDestination are virtual, so subclasses can supply the
 * target.
 */
using UnityEngine;

public class WarpTrigger : Trigger {
    public Area area;
    public Destination destination;
    public bool warpWalk = true;
    public bool camInFront = false;
    public float warpWalkSpeed = 1f;
    private GameObject walkDirection;
    public enum WarpSound { NONE, WORLD, PIT, GO_INSIDE, GO_OUTSIDE, PAINTING };
    public WarpSound warpSound = WarpSound.WORLD;

    protected override void OnTrigger() { Warp(); }
    protected virtual void Warp() {
        // When a second child exists, its rotation gives the walking direction; otherwise the
        // trigger's own rotation is used.
        if(transform.childCount > 1)
        {
            walkDirection = transform.GetChild(1).gameObject;
        } else
        {
            walkDirection = gameObject;
        }
        // A refused warp plays no sound.
        if (GlobalHub.Instance.StartWarp(GetArea(), GetDestination().transform, warpWalk, walkDirection.transform.rotation, camInFront, warpWalkSpeed))
        {
            // NONE has no case, so it plays nothing.
            switch (warpSound)
            {
                case WarpSound.WORLD: StockSFX.Instance.warpWorld.Play(); break;
                case WarpSound.PIT: StockSFX.Instance.warpPit.Play(); break;
                case WarpSound.GO_INSIDE: StockSFX.Instance.warpGoInside.Play(); break;
                case WarpSound.GO_OUTSIDE: StockSFX.Instance.warpGoOutside.Play(); break;
                case WarpSound.PAINTING: StockSFX.Instance.warpPainting.Play(); break;
            }
        }
    }
    protected virtual Area GetArea() { return area; }
    protected virtual Destination GetDestination() { return destination; }
}
