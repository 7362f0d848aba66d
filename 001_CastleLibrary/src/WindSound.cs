/*
 * Fades this object's AudioSource toward outsideVolume while the player's force is active, and
 * toward insideVolume otherwise, at rate 1 per second.
 */
using UnityEngine;

public class WindSound : MonoBehaviour
{
    public float outsideVolume = 0.5f, insideVolume = 0.1f;
    private float setVolume;

    void Start()
    {
        setVolume = insideVolume;
    }

    void Update()
    {
        setVolume = GlobalHub.Instance.player.IsForceActive() ? outsideVolume : insideVolume;
        GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, setVolume, 1*Time.deltaTime);
    }
}
