/*
 * Trigger that warps the player to dest, launches them, and plays effects at the destination pot.
 */
using UnityEngine;

public class WarpPot : Trigger
{
    public Transform dest;
    public WarpPot destPot;
    public ParticleSystem fx;
    public AudioSource sfx;

    protected override void OnTrigger()
    {
        GlobalHub.Instance.player.Warp(dest);
        
        // Forward plus up, times 5: a flat forward gives a launch of about 7 at 45 degrees.
        Vector3 dir = dest.forward + Vector3.up;
        GlobalHub.Instance.player.SetVelocity(dir * 5);
        StockSFX.Instance.warpPit.Play();
        destPot.WarpTo();
    }

    protected void WarpTo()
    {
        fx.Play();
        sfx.Play();
    }
}
