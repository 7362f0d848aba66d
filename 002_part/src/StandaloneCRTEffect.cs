/*
 * Applies the CRT processing outside OnRenderImage: preparation still runs before culling, and the
 * camera's rendered texture is processed from the post-render hook with no destination texture.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/CRT/Ultimate CRT (standalone)")]
public class StandaloneCRTEffect : BaseCRTEffect
{
    private void OnPreCull() => InternalPreRender();
    
    protected override RenderTexture CreateCameraTexture(RenderTexture currentCameraTexture)
    {
        RenderTexture tex = base.CreateCameraTexture(currentCameraTexture);
        if (tex != null)
            return tex;
            
        // When the base supplies no texture, fall back to a screen-sized target with no depth
        // buffer.
        return new RenderTexture(Screen.width, Screen.height, 0);
    }

    protected override void OnCameraPostRender(Texture texture) => ProcessEffect(texture, null);
}
