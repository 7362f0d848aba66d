using UnityEngine;

/// <summary>
/// Starts or stops the music handler's song on activation, as chosen by startMusic.
/// </summary>
public class CutsceneStartMusicEvent : Event
{
	public bool startMusic = true;

    protected override void Activate()
	{
		if (startMusic)
			GlobalHub.Instance.musicHandler.StartSong ();
		else
			GlobalHub.Instance.musicHandler.StopSong ();
    }
}
