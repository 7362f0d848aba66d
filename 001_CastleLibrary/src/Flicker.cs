/*
 * Pulses vertex colors between baseColor and the mesh's own colors, either from a value set
 * through SetTransition or from an eased sine wave, optionally with a per-vertex phase.
 */
using UnityEngine;

public class Flicker : ChangeVertexShading
{
    public float speed = 1.0f;
    [Range(0.0f, 1.0f)]
    public float minimum = 0.25f;
    float setTransition = -1;
    public Color baseColor;
    public float offset;
    public bool cloud;

    public void SetTransition(float n)
    {
        setTransition = n;
    }

    // Update is called once per frame
    void Update()
    {
        float transition;
        // Any value above -1 overrides the wave; SetTransition(-1) hands control back to it.
        if (setTransition > -1)
        {
            transition = setTransition;
        } else
        {
            // Ranges from minimum to 1 before easing; for example, minimum 0.25 and a zero sine
            // give 0.25.
            transition = minimum + ((1.0f - minimum) * Mathf.Abs(Mathf.Sin((Time.time * speed) + offset)));
        }
        transition = CastleLibrary.EaseInAndOut(transition);

        for (int i = 0; i < originalColors.Length; i++)
        {
            if (cloud)
            {
                float c = cloudArr[i];
                transition = minimum + ((1.0f - minimum) * Mathf.Abs(Mathf.Sin((Time.time * speed) + offset + c)));
            }

            colors[i] = Color32.Lerp(baseColor, originalColors[i], transition);
        }

        mesh.SetColors(colors);
    }

    protected override void LoadStateA()
    {
    }

    protected override void LoadStateB()
    {
    }
}
