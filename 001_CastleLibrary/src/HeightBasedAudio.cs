using UnityEngine;

public class HeightBasedAudio : MonoBehaviour {
    public float minHeight = 0f;
    public float maxHeight = 100f;
    public float minVolume = 0f;
    public float maxVolume = 1f;
    public bool increaseUpward = true;

    float baseVolume;

	// Use this for initialization
	void Start () {
        baseVolume = GetComponent<AudioSource>().volume;
	}
	
	// Update is called once per frame
	void Update () {
        // Maps player height across minHeight..maxHeight onto 0..1, then adds minVolume; height 50
        // on 0..100 gives 0.5. Downward mode maps it the other way, so height 25 gives 0.75.
        float height = (GlobalHub.Instance.player.transform.position.y - minHeight) / (maxHeight - minHeight);
        float volume = minVolume + (increaseUpward ? height : 1 - height);
        volume = Mathf.Clamp(volume, minVolume, maxVolume);

        GetComponent<AudioSource>().volume = volume;
    }
}
