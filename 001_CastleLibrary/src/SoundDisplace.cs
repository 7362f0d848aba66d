using UnityEngine;

public class SoundDisplace : MonoBehaviour
{
	public int displacement;

	void Start()
	{
		// Start offset in whole seconds, because displacement is an int.
		GetComponent<AudioSource>().time = displacement;
	}

	// Update is called once per frame
	void Update()
	{

	}
}
