/*
 * Gives a squash-and-stretch on every whack: the mesh jumps to 0.9, 1.2 and 0.9 of its rest scale,
 * and Update eases it back.
 */
using UnityEngine;

public class WhackableGeneric : Whackable {
    private Vector3 scale;
    private MeshRenderer mesh;

    void Start()
    {
        mesh = GetComponent<MeshRenderer>();
        if (mesh == null)
        {
            mesh = GetComponentInChildren<MeshRenderer>();
        }
        // The rest scale is captured once; the mesh may sit on a child object.
        scale = mesh.transform.localScale;
    }

    void Update()
    {
        mesh.transform.localScale = Vector3.Lerp(mesh.transform.localScale, scale, 5f * Time.deltaTime);
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        mesh.transform.localScale = new Vector3(0.9f * scale.x, 1.2f * scale.y, 0.9f * scale.z);
        return true;
    }
}
