using System;
using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// Sits at the root of a world's areas. Its GameObject name is the world's id in the save and its
/// sort order.
/// </summary>
public class World : MonoBehaviour, IComparable<World>
{
    public LocalizedString displayName;
    // Painting worlds get the painting message when all their fellas are found.
    public bool painting;
    // Set per world in the inspector; 0 hides that row in the totals.
    public int MAX_FELLAS, MAX_NOTES, MAX_CARDS;

    private static readonly string FLAG_ENTERED = "WORLD_ENTERED_";
    private static readonly string FLAG_ALL_FELLAS = "WORLD_ALL_FELLAS_";

    public void Enter()
    {
        GlobalHub.Instance.save.SetFlag(FLAG_ENTERED + name, true);
    }

    public bool HasBeenEntered()
    {
        return GlobalHub.Instance.save.GetFlag(FLAG_ENTERED + name).On();
    }

    /// <summary>
    /// True once, on the check where this world's fella count reaches MAX_FELLAS.
    /// </summary>
    public bool CheckAndSetAllFellasObtained()
    {
        Save save = GlobalHub.Instance.save;
        if (save.GetFlag(FLAG_ALL_FELLAS + name).On())
            return false;
        if (save.GetCollectiblePerWorld(Collectible.CollectibleType.FELLA, this) != MAX_FELLAS)
            return false;
        save.SetFlag(FLAG_ALL_FELLAS + name, true);
        return true;
    }

    // By name, ordinal, so the debug list has a fixed order.
    public int CompareTo(World other)
    {
        return string.CompareOrdinal(name, other.name);
    }
}
