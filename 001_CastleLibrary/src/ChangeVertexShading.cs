/*
 * Base for vertex-color effects: Start copies the MeshCollider's shared mesh colors into
 * originalColors, sizes a working colors array and gives each vertex a phase value, and OnDestroy
 * writes the originals back. Subclasses fill colors each frame and push them to the mesh.
 */
using UnityEngine;

public abstract class ChangeVertexShading : Activation
{
    protected Color32[] colors;
    protected Color32[] originalColors;
    protected float[] cloudArr;
    protected Mesh mesh;

    protected void Start()
    {
        MeshCollider mc = GetComponent<MeshCollider>();
        mesh = mc.sharedMesh;
        originalColors = new Color32[mesh.colors32.Length];
        colors = new Color32[mesh.colors32.Length];
        cloudArr = new float[mesh.vertices.Length];
        System.Array.Copy(mesh.colors32, originalColors, originalColors.Length);
        for (int i = 0; i < mesh.vertices.Length; i++)
        {
            Vector3 v = mesh.vertices[i];
            cloudArr[i] = v.x - v.y + v.z * 4;
        }
    }

    private void OnDestroy()
    {
        mesh.SetColors(originalColors);
    }

    public override void Activate()
    {

    }
}
