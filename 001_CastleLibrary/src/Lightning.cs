/*
 * Each frame blends vertex colors from lightningColor toward the mesh's originals by the handler's
 * transition, so a zero transition shows lightningColor fully.
 */
using UnityEngine;

public class Lightning : ChangeVertexShading
{
    public LightningHandler lightningHandler;
    public Color lightningColor = new Color(0.12f, 0.18f, 0.2f, 1f);
    public bool setAlpha;

    // Update is called once per frame
    void Update()
    {
        float f = lightningHandler.GetTransition();

        for (int i = 0; i < originalColors.Length; i++)
        {
            // With setAlpha on, each vertex keeps the alpha from the previous write of colors
            // instead of the blended one.
            byte b = colors[i].a;
            colors[i] = Color32.Lerp(lightningColor, originalColors[i], f);

            if (setAlpha)
            {
                colors[i].a = b;
            }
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
