/*
 * Brightens the particle material's _Color from gray to pale cyan as the lightning handler's
 * transition rises.
 */
using UnityEngine;

public class ParticleLightning : MonoBehaviour
{
    Color brightColor = new Color(0.8f, 1, 1, 1);
    Color darkColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    public LightningHandler lh;

    private void Update()
    {
        float f = lh.GetTransition();

        GetComponent<ParticleSystemRenderer>().material.SetColor("_Color", Color.Lerp(darkColor, brightColor, f));
    }
}
