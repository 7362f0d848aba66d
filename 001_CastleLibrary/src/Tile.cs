using UnityEngine;

public class Tile : Whackable
{
    //0 => Z+ (By point cloud/model standards
    //-90 => X+
    public Quaternion unflippedRot = Quaternion.Euler(Vector3.up), //-Z = up
        flippedRot = Quaternion.Euler(-Vector3.up); //Z = down

    public float flipSpeed = 10f;
    public bool flipped = false;

    public GameObject model;

    private Timer unflipTimer = new Timer(60);

    // Start is called before the first frame update
    void Start()
    {
        if (flipped)
            model.transform.localRotation = flippedRot;
        else
            model.transform.localRotation = unflippedRot;
    }

    // Update is called once per frame
    void Update()
    {
        //Rotates tile
        Quaternion targetRot = flipped ? flippedRot : unflippedRot;

        // Eases toward the target. The rotation never snaps except in Start.
        model.transform.localRotation = Quaternion.Lerp(model.transform.localRotation, targetRot, flipSpeed * Time.deltaTime);

        //Timer so flip box doesn't just instantly flip down after pressed
        unflipTimer.Update();
        // Clears the flip only when a pending unflip timer finishes.
        if (unflipTimer.JustDeactivated())
            flipped = false;
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        // Toggles even while an unflip is pending.
        flipped = !flipped;
        return true;
    }

    /// <summary>
    /// Unflips... only if it just got flipped :)
    /// Will not do anything if it has already been flipped for long as unflipTimer is active...
    /// </summary>
    public void Unflip()
    {
        // Repeated calls while the timer runs do not extend the delay.
        if (!unflipTimer.Active())
            unflipTimer.Reset();
    }

    public bool IsFlipped()
    {
        // A tile waiting to unflip already reads as not flipped.
        return !unflipTimer.Active() && flipped;
    }
}
