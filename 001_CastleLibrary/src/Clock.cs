using UnityEngine;

public class Clock : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	    float volume = 1f;
		
        // The clock is muted, not stopped, while paused or during an interrupt cutscene. Otherwise
        // its volume is forced to 1.
        if(GlobalHub.Instance.IsPaused() || GlobalHub.Instance.InterruptCutsceneActive())
        {
            volume = 0f;
        }

        GetComponent<AudioSource>().volume = volume;
    }
}
