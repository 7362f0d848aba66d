using UnityEngine;

public class RainbowLight : MonoBehaviour
{
    private void Update()
    {
        Color col = new Color();
        float amplitude = 0.2f;
        // Each channel stays between 0.8 and 1.2. Offsets of 20 and 40 radians put the channels
        // out of phase.
        col.r = 1.0f - (amplitude * Mathf.Sin(Time.time));
        col.g = 1.0f - (amplitude * Mathf.Sin(Time.time + 20));
        col.b = 1.0f - (amplitude * Mathf.Sin(Time.time + 40));
        GetComponent<Light>().color = col;
    }
}
