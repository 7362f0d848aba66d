/*
 * Prepares before culling, then runs each rendered camera frame through ProcessEffect into the
 * destination texture.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/CRT/Ultimate CRT")]
public class CRTEffect : BaseCRTEffect
{
    private void OnPreCull() => InternalPreRender();
    private void OnRenderImage(RenderTexture src, RenderTexture dest) => ProcessEffect(src, dest);
}
