/*
 * Holds a single Color32 value set in the inspector and has no behavior.
 */
using UnityEngine;

public class SetLighting : MonoBehaviour
{
    public Color32 color = new Color32(1, 1, 1, 1);
}
