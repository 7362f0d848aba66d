/*
 * Tracks whether the camera is inside a trigger tagged Water or Mucky, which Area reads for fog
 * and tint. Shake fires a child Cinemachine impulse source scaled by impulseStrength.
 */
using UnityEngine.UI;
using UnityEngine;
using Cinemachine;

public class CameraScript : MonoBehaviour
{
    public RawImage waterTint;

    private const float waterFog = 3f;

    private bool cameraUnderwater = false;

    public float impulseStrength = 100;

    // Update is called once per frame
    void Update()
    {
        Camera cam = GetComponent<Camera>();
    }

    private void OnTriggerStay(Collider collision)
    {
        // Stay sets the flag on every physics step while overlapping; exit and Reset clear it.
        if (collision.gameObject.tag=="Water" || collision.gameObject.tag == "Mucky")
        {
            cameraUnderwater = true;
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.tag == "Water" || collision.gameObject.tag == "Mucky")
        {
            cameraUnderwater = false;
        }
    }

    public void Reset()
    {
        cameraUnderwater = false;
    }

    public bool IsCameraUnderwater()
    {
        return cameraUnderwater;
    }

    public void Shake(float impulse)
    {
        CinemachineImpulseSource source = GetComponentInChildren<CinemachineImpulseSource>();
        // Example: Shake(0.5) with the default strength of 100 generates an impulse of 50.
        source.GenerateImpulse(impulse*impulseStrength);
    }
}
