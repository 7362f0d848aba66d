/*
 * At startup, logs the speed left after one simulated second of per-frame friction at 15, 30, 60,
 * 120 and 240 FPS, to compare how frame rate affects Player.FrameIndependentFrictionHelper.
 */
using UnityEngine;

public class TESTFriction : MonoBehaviour
{
    void Start()
    {
        float fric = 0.9f;
        float fps15 = 15;
        float fps30 = 30;
        float fps60 = 60;
        float fps120 = 120;
        float fps240 = 240;
        float s15 = GetSpeedAfterDuration(fric, fps15);
        float s30 = GetSpeedAfterDuration(fric, fps30);
        float s60 = GetSpeedAfterDuration(fric, fps60);
        float s120 = GetSpeedAfterDuration(fric, fps120);
        float s240 = GetSpeedAfterDuration(fric, fps240);
        Debug.Log("Speed after 1 second of 15 FPS: " + s15);
        Debug.Log("Speed after 1 second of 30 FPS: " + s30);
        Debug.Log("Speed after 1 second of 60 FPS: " + s60);
        Debug.Log("Speed after 1 second of 120 FPS: " + s120);
        Debug.Log("Speed after 1 second of 240 FPS: " + s240);
    }

    private float GetSpeedAfterDuration(float fric, float fps)
    {
        float interval = 1 / fps;
        float speed = 1;
        // Runs fps steps of interval 1/fps, so each call covers one second; at 60 FPS that is 60
        // multiplications by the factor for 1/60 s.
        for (int i = 0; i < fps; i++)
        {
            speed *= Player.FrameIndependentFrictionHelper(fric, interval);
        }
        return speed;
    }
}
