/*
 * Pairs two tiles so a listener can ask whether one or both count as flipped and unflip both.
 */
using UnityEngine;

public class TilePair : MonoBehaviour
{
    public Tile tile1, tile2;

    public bool OneFlipped()
    {
        return tile1.IsFlipped() || tile2.IsFlipped();
    }

    public bool BothFlipped()
    {
        return tile1.IsFlipped() && tile2.IsFlipped();
    }

    public void Unflip()
    {
        tile1.Unflip();
        tile2.Unflip();
    }
}
