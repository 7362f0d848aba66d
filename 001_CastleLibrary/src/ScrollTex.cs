/*
 * Scrolls one material's main texture offset at a constant per-axis rate, computed from total
 * elapsed time.
 */
using UnityEngine;

public class ScrollTex : MonoBehaviour {

	public int matIndex = 0;
    public float scrollX = 0.05f;
    public float scrollY = 0.05f;

    void Update () {
        // Using Time.time rather than accumulating deltas keeps the offset free of drift; 0.05
        // moves one full texture width every 20 seconds.
        float OffsetX = Time.time * scrollX;
        float OffsetY = Time.time * scrollY;
        // Renderer.materials returns instanced copies, so only this renderer's material scrolls.
        GetComponent<Renderer>().materials[matIndex].mainTextureOffset = new Vector2(OffsetX, OffsetY);
    }
}
