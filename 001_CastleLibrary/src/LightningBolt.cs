/*
 * Fades the bolt's _Tint alpha with the lightning handler's transition, keeping the tint white.
 */
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
    public LightningHandler lh;

    private void Update()
    {
        Color c = new Color(1, 1, 1, lh.GetTransition());

        GetComponent<MeshRenderer>().material.SetColor("_Tint", c);
    }
}
