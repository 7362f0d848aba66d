/*
 * Blends the tints and density multipliers of child FogNodes, weighted by how deep the player is
 * inside each node's sphere collider.
 */
using UnityEngine;

public class FogUpdater : MonoBehaviour {
    private FogNode[] fogNodes;
    private Color color = new Color(0f, 0f, 0f);
    private float densityMod = 1f;

    public void Awake() {
        // Nodes are collected once, so children added later are not blended.
        fogNodes = GetComponentsInChildren<FogNode>();
    }

    public void Update() {
        color = new Color(0f, 0f, 0f);
        densityMod = 0f;
        float total = 0f;
        foreach(FogNode node in fogNodes) {
            float magnitude = (node.transform.position - GlobalHub.Instance.player.transform.position).magnitude;
            // The ratio is 1 at the node's centre and falls to 0 at the collider radius and
            // beyond; the radius is read without the transform's scale.
            float ratio = Mathf.Clamp((node.GetComponent<SphereCollider>().radius - magnitude) / node.GetComponent<SphereCollider>().radius, 0f, 1f);
            node.SetStrength(ratio);
            total += ratio;
        }
        // Outside every node the total is 0; using 1 instead avoids dividing by zero and leaves
        // the color black with a density multiplier of 0.
        if(total == 0f) total = 1f;
        foreach(FogNode node in fogNodes) {
            // Weights are normalized, so ratios of 0.5 and 0.25 become 2/3 and 1/3.
            float strength = node.GetStrength() / total;
            color += node.tint * strength;
            densityMod += node.densityMod * strength;
        }
    }

    public Color GetColor() {
        return color;
    }

    public float DensityMod() {
        return densityMod;
    }
}
