/*
 * When triggered, tells the music handler to flip the audio, passing the flipped setting.
 */
using UnityEngine;

public class SongChangeTrigger : Trigger
{
    public bool flipped = true;

    protected override void OnTrigger()
    {
        base.OnTrigger();
        GlobalHub.Instance.musicHandler.FlipAudio(flipped);
    }
}
