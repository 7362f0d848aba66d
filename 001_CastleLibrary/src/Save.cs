using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The save file: flags, collectible totals, per-world counts and the notes fed to each fella.
/// JsonUtility writes the public fields; Initialize runs after a load to build the flag lookup.
/// Reading works without a GlobalHub, as on the file select screen.
/// </summary>
public class Save : MonoBehaviour
{
    /// <summary>
    /// Counts of one world, keyed by the World's GameObject name.
    /// </summary>
    [Serializable]
    public class WorldCounts
    {
        public string world;
        public int[] counts;
    }

    public List<Flag> flags = new List<Flag>();
    // Indexed by (int)Collectible.CollectibleType.
    public int[] collectibles = new int[CollectibleSlots()];
    public List<WorldCounts> worldCounts = new List<WorldCounts>();
    // Indexed by FellaHatched.index; as long as the highest index fed.
    public int[] fellaNotes = new int[0];

    private Dictionary<string, Flag> flagLookup;

    /// <summary>
    /// Runs after the file is loaded (or not found): builds the flag lookup.
    /// </summary>
    public void Initialize()
    {
        flagLookup = new Dictionary<string, Flag>();
        foreach (Flag flag in flags)
        {
            flagLookup[flag.name] = flag;
        }
    }

    /// <summary>
    /// Copies the flag lookup back into the list so it is written. Does nothing to flags before
    /// Initialize.
    /// </summary>
    public void SaveConfig()
    {
        if (flagLookup != null)
            flags = new List<Flag>(flagLookup.Values);
    }

    public static bool FlagNotSet(string name)
    {
        return string.IsNullOrEmpty(name);
    }

    /// <summary>
    /// Never null. An unknown name gets a stored flag that reads off, so a later SetFlag changes
    /// the same object.
    /// </summary>
    public Flag GetFlag(string name)
    {
        if (FlagNotSet(name))
            return new Flag { name = name };

        Flag flag;
        if (!flagLookup.TryGetValue(name, out flag))
        {
            flag = new Flag { name = name };
            flagLookup[name] = flag;
            flags.Add(flag);
        }
        return flag;
    }

    // An empty name (an unset inspector string) is ignored.
    public void SetFlag(string name, bool on)
    {
        if (FlagNotSet(name))
            return;
        GetFlag(name).on = on;
    }

    public int GetCollectible(Collectible.CollectibleType type)
    {
        return collectibles[(int)type];
    }

    /// <summary>
    /// Amount may be 0 or negative. Positive amounts are also credited to the current world, so
    /// per-world counts are what was collected there.
    /// </summary>
    public void AddCollectible(Collectible.CollectibleType type, int amount)
    {
        collectibles[(int)type] += amount;

        if (amount > 0)
            GetWorldCounts(GlobalHub.Instance.GetWorld().name, true).counts[(int)type] += amount;
    }

    public int GetCollectiblePerWorld(Collectible.CollectibleType type, World world)
    {
        WorldCounts wc = GetWorldCounts(world.name, false);
        return wc == null ? 0 : wc.counts[(int)type];
    }

    // A fella never fed reads 0.
    public int GetFellaNotes(int index)
    {
        return index < fellaNotes.Length ? fellaNotes[index] : 0;
    }

    /// <summary>
    /// Feeding spends the notes: they move from the NOTE total to this fella.
    /// </summary>
    public void AddFellaNote(int index, int amount)
    {
        if (index >= fellaNotes.Length)
            Array.Resize(ref fellaNotes, index + 1);
        fellaNotes[index] += amount;
        collectibles[(int)Collectible.CollectibleType.NOTE] -= amount;
    }

    private WorldCounts GetWorldCounts(string world, bool create)
    {
        foreach (WorldCounts wc in worldCounts)
        {
            if (wc.world == world)
                return wc;
        }
        if (!create)
            return null;

        WorldCounts added = new WorldCounts { world = world, counts = new int[CollectibleSlots()] };
        worldCounts.Add(added);
        return added;
    }

    // One slot for every CollectibleType value.
    private static int CollectibleSlots()
    {
        int slots = 0;
        foreach (Collectible.CollectibleType type in Enum.GetValues(typeof(Collectible.CollectibleType)))
            slots = Math.Max(slots, (int)type + 1);
        return slots;
    }
}
