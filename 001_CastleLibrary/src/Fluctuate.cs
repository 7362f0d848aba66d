using UnityEngine;

/// <summary>
/// Pulses scale between the start scale and start scale times scale2.
/// </summary>
public class Fluctuate : MonoBehaviour
{
    public float speed = 1;

    private Vector3 scale;
    public Vector3 scale2 = new Vector3(1, 1, 1);
    // Start is called before the first frame update
    void Start()
    {
        scale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        // Abs of sine gives two pulses per period of 2π/speed.
        float value = Mathf.Abs(Mathf.Sin(Time.time * speed));
        transform.localScale = Vector3.Lerp(Vector3.Scale(scale, scale2), scale, value);
    }
}
