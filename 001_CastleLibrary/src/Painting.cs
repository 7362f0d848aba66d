/*
 * At start, puts the chosen texture on the canvas object's mesh renderer or skinned mesh renderer,
 * and logs a warning if the texture or both renderers are missing.
 */
using UnityEngine;

public class Painting : MonoBehaviour
{
    public Texture texture;
    public GameObject canvas;

    void Start()
    {
        if(texture == null)
        {
            Debug.LogWarning("Texture not set", this);
            return;
        }
        MeshRenderer mesh = canvas.GetComponent<MeshRenderer>();
        SkinnedMeshRenderer skin = canvas.GetComponent<SkinnedMeshRenderer>();
        if (mesh)
        {
            // Reading material makes a copy for this renderer, so other objects that share the
            // material keep their texture.
            mesh.material.mainTexture = texture;
        } else if(skin)
        {
            skin.material.mainTexture = texture;
        } else
        {
            Debug.LogWarning("Can't find mesh renderer to put painting texture on", this);
        }
    }
}
