/*
 * Wobbles the object's scale on a sine of its timer, stretching x and z while y shrinks and then
 * the reverse; Reset restarts the timer.
 */
using UnityEngine;

public class SquishNStretch : MonoBehaviour
{
    Vector3 origScale;
    private Timer squishTimer = new Timer(10.0f);
	public float speed = 4.0f;
    public float range = 0.25f;
    public int offset;
    public bool xOn = true;
    public bool yOn = true;
    public bool zOn = true;
    public bool randomOffset;
    public bool unscaled;

    protected void Start()
    {
        origScale = transform.localScale;
        if (randomOffset)
        {
            offset = Random.Range(0, 64);
        }
    }

    // Update is called once per frame
    protected void Update()
    {
        if (unscaled)
        {
            squishTimer.UpdateFixed();
        } else
        {
            squishTimer.Update();
        }
        float ran = Mathf.Sin(speed * squishTimer.GetCounter() / 60 + offset) * range;
		// With range 0.25 at a sine peak, x and z reach 1.25x and y 0.75x; a disabled axis is set
		// to 1, not to its original scale.
		float x = xOn ? origScale.x * (1 + ran) : 1;
        float y = yOn ? origScale.y * (1 - ran) : 1;
        float z = zOn ? origScale.z * (1 + ran) : 1;
        transform.localScale = new Vector3(x, y, z);
    }

    public void Reset()
    {
        squishTimer.Reset();
    }
}
