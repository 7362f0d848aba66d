using UnityEngine;

/// <summary>
/// Base for characters the player can talk to and whack. Subclasses pick the dialog and the idle
/// animation; a whack plays "Hit" for hitTime ticks and then goes back to the idle.
/// </summary>
public abstract class NPC : Whackable, Interactable
{
    // Save flags for the end of the game, read by GlobalHub, UIController and Princess.
    public const string FLAG_FINISHED = "GAME_FINISHED";
    public const string FLAG_CORRUPT = "GAME_CORRUPT";
    public const string FLAG_POSTGAME = "GAME_POSTGAME";

    // How fast the NPC turns toward the player while facing it.
    private const float FACE_SPEED = 8;

    protected bool hit;
    protected int hitTime = 60;

    private Timer hitTimer = new Timer(0);
    private bool facePlayer;

    public abstract void Interact();

    public abstract void SetDefaultAnimation();

    /// <summary>
    /// Not virtual: subclasses call base.Update() from their own Update.
    /// </summary>
    public void Update()
    {
        hitTimer.Update();
        // The hit pose lasts hitTime ticks, then the idle comes back.
        if (hit && !hitTimer.Active())
        {
            hit = false;
            SetDefaultAnimation();
        }

        if (facePlayer)
        {
            FacePlayer();
        }
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        // A whack while already hit is refused.
        if (hit)
        {
            return false;
        }
        hit = true;
        hitTimer.Reset(hitTime);
        PlayAnimation("Hit");
        return true;
    }

    public void PlayAnimation(string anim)
    {
        GetComponentInChildren<Animator>().Play(anim);
    }

    public void SetFacePlayer(bool face)
    {
        facePlayer = face;
    }

    private void FacePlayer()
    {
        // Turns on the horizontal plane only, so the NPC never tilts up or down.
        Vector3 direction = GlobalHub.Instance.player.transform.position - transform.position;
        direction.y = 0;
        Quaternion target = Quaternion.LookRotation(direction);
        transform.rotation = Quaternion.Lerp(transform.rotation, target, Mathf.Clamp01(FACE_SPEED * Time.deltaTime));
    }
}
