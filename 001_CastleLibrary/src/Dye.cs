/*
 * Holds a colour, opaque green by default, for other components to read.
 */
using UnityEngine;

public class Dye : MonoBehaviour
{
    public Color32 color = new Color32(0, 255, 0, 255);
}
