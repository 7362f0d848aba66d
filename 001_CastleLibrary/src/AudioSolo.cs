/*
 * Plays its AudioSource once, detached from its parent, then destroys its own object when the
 * sound ends.
 */
using UnityEngine;

public class AudioSolo : MonoBehaviour
{

	bool active = false;

	public void Play()
	{
		if (!active)
		{
			// Unparenting keeps the sound alive if the former parent is destroyed.
			transform.SetParent(null);
			GetComponent<AudioSource>().Play();
			active = true;
		}
	}

	public void Update()
	{
		if(active && !GetComponent<AudioSource>().isPlaying)
			Destroy(gameObject);
	}
}
