/*
 * Plays sounds and sound groups looked up by name from inspector arrays, logging a warning when a
 * name is not found. A sound whose object also carries a CinemachineImpulseSource shakes the
 * camera as well, harder the closer the player is.
 */
using UnityEngine;
using Cinemachine;
using System;

public class PlaySFX : MonoBehaviour
{
	[Serializable]
	public struct NamedSFX
    {
        public string name;
        public AudioSource sound;
    }

	[Serializable]
	public struct NamedSFXGroup
    {
        public string name;
        public AudioGroup sound;
    }

    public NamedSFX[] namedSFX;
	public NamedSFXGroup[] namedSFXGroups;

	public float IMPULSE_STRENGTH_MAX = 64f; 

	public void Play(string name)
	{
		bool found = false;
		foreach (NamedSFX sfx in namedSFX)
		{
			// The first entry with a matching name wins, and later duplicates are never reached.
			if (name.Equals(sfx.name))
			{
				sfx.sound.Play();
				found = true;

				CinemachineImpulseSource impulse = sfx.sound.gameObject.GetComponent<CinemachineImpulseSource>();
				if (impulse)
				{
					// Strength falls by one per unit of distance: a player 20 units away gets 44
					// at the default 64, and 64 or more units away gets 0 after clamping.
					float strength = IMPULSE_STRENGTH_MAX - (GlobalHub.Instance.GetPlayer().transform.position - gameObject.transform.position).magnitude;
					strength = Mathf.Clamp (strength, 0, IMPULSE_STRENGTH_MAX);
					impulse.GenerateImpulse (strength);
				}
				break;
			}
		}

		if (!found)
			Debug.LogWarning ("Couldn't find SFX with name " + name, this);

	}

	public void PlayGroup(string name)
	{
		bool found = false;
		foreach (NamedSFXGroup sfx in namedSFXGroups)
		{
			// Matching is exact and case-sensitive, and the first group with the name wins.
			if (name.Equals(sfx.name))
			{
				sfx.sound.Play();
				found = true;
				break;
			}
		}

		if (!found)
			Debug.LogWarning ("Couldn't find group SFX with name " + name, this);

	}

	public void PlayStep()
	{
	}
}
