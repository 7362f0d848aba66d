/*
 * Plays on activation: the group if one is set, otherwise sfx, otherwise this object's own
 * AudioSource.
 */
using UnityEngine;

public class CutsceneAudioEvent : Event
{
	public AudioSource sfx;
	public AudioGroup sfxGroup;

    protected override void Activate()
	{
		if (sfxGroup != null)
		{
			sfxGroup.Play ();
		}
		else if (sfx == null)
		{
			GetComponent<AudioSource> ().Play ();
		}
		else
		{
			sfx.Play ();
		}
    }
}
