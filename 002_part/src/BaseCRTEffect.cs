using UnityEngine;

/// <summary>
/// Base of the CRT camera effects: the camera image is drawn through material. CRTEffect filters it
/// in OnRenderImage; the standalone one has the camera render into its own texture and draws that
/// after rendering.
/// </summary>
public abstract class BaseCRTEffect : MonoBehaviour
{
    public Material material;

    // The texture made for the camera by CreateCameraTexture, if any.
    private RenderTexture cameraTexture;

    /// <summary>
    /// Called before the camera renders: sets the camera's target.
    /// </summary>
    protected void InternalPreRender()
    {
        Camera cam = GetComponent<Camera>();
        RenderTexture tex = CreateCameraTexture(cam.targetTexture);
        if (tex != cam.targetTexture)
        {
            cameraTexture = tex;
            cam.targetTexture = tex;
        }
    }

    // A null destination draws to the screen.
    protected void ProcessEffect(Texture src, RenderTexture dest)
    {
        Graphics.Blit(src, dest, material);
    }

    // The texture the camera renders into; the base keeps the current one.
    protected virtual RenderTexture CreateCameraTexture(RenderTexture current)
    {
        return current;
    }

    protected virtual void OnCameraPostRender(Texture texture)
    {
        ProcessEffect(texture, null);
    }

    private void OnPostRender()
    {
        // Only when the effect gave the camera its own texture.
        if (cameraTexture != null)
            OnCameraPostRender(cameraTexture);
    }
}
