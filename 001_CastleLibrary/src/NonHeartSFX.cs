/*
 * Scales this AudioSource's volume with the player's height: 0.5 at y 0 and above, falling to 0 at
 * y -2.5.
 */
using UnityEngine;
public class NonHeartSFX : MonoBehaviour 
{
    void Start()
    {

    }

    void Update()
    {
        float volume = 0.5f;
        volume = Mathf.Clamp(.5f + GlobalHub.Instance.player.gameObject.transform.position.y / 5.0f, 0, .5f);
        GetComponent<AudioSource>().volume = volume;
    }
}
