/*
 * A collectible creature that puts its texture on its skinned mesh and cries on a timer. The
 * counter starts at a random value up to half of cryTime. After each cry the timer is reset with a
 * value between five sixths and seven sixths of cryTime, e.g. 150 to 210 for 180.
 */
using UnityEngine;

public class Fella : Collectible
{
    public int cryTime = 180;

    private Timer cryTimer = new Timer(180);
    public Texture texture;

    // sfx
    public AudioGroup crySFX;
    public void Start()
    {
        cryTimer = new Timer(cryTime);
        cryTimer.SetCounter(Random.value * (cryTime/2f));
        if (texture == null)
            Debug.LogWarning("Fella texture is null", this);
        GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = texture;
    }

    public void Update()
    {
        cryTimer.Update();
        if (!cryTimer.Active())
        {
            cryTimer.Reset(cryTime * (5/6f) + Random.value * (cryTime / 3f));
            crySFX.Play();
        }
    }
}
