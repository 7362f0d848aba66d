/*
 * Collects every child AudioSource at Start. On each Play it picks one at random from all but the
 * one played last, so with two or more sources the same clip never plays twice in a row. Groups
 * with fewer than two sources only print a message.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioGroup : MonoBehaviour
{

	List<AudioSource> sfx = new List<AudioSource> ();
	int lastUsed = -1;

	public void Start ()
	{
		foreach (AudioSource obj in GetComponentsInChildren<AudioSource>())
		{
			sfx.Add (obj);
		}

		if (sfx.Count <= 1)
			print (this + " is bad AudioGroup, not enough SFX, and will fail if called");
	}

	public void Play ()
	{
		if(sfx.Count <= 1)
		{
			print (this + " is bad AudioGroup, not enough SFX");
			return;
		}

		// Dropping lastUsed leaves Count-1 choices: with three sources and index 1 last, the
		// choices are 0 and 2.
		List<int> choices = new List<int> ();

		for (int i = 0; i < sfx.Count; i++)
		{
			if (i != lastUsed)
				choices.Add (i);
		}

		int next = CastleLibrary.GetRandomElementFromList(choices);
		AudioSource toPlay = sfx [next];
		lastUsed = next;
		toPlay.Play ();
	}

	public bool IsPlaying ()
	{
		foreach (AudioSource obj in sfx)
		{
			if (obj.isPlaying)
				return true;
		}

		return false;
	}
}
