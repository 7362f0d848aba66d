using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The save file: flags, collectible totals, per-world counts and the notes fed to each fella.
/// JsonUtility writes the public fields; Initialize runs after a load to build the lookups.
/// Works without a GlobalHub, as on the file select screen.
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

    // Room for this many fellas before the array has to grow.
    private const int FELLA_NOTES_START = 32;

    public List<Flag> flags = new List<Flag>();
    // Indexed by (int)Collectible.CollectibleType.
    public int[] collectibles = new int[0];
    public List<WorldCounts> worldCounts = new List<WorldCounts>();
    // Indexed by FellaHatched.index.
    public int[] fellaNotes = new int[0];

    private Dictionary<string, Flag> flagLookup;

    /// <summary>
    /// Runs after the file is loaded (or not found): builds the flag lookup and sizes the arrays.
    /// </summary>
    public void Initialize()
    {
        if (flags == null)
            flags = new List<Flag>();
        flagLookup = new Dictionary<string, Flag>();
        foreach (Flag flag in flags)
        {
            // A later entry with the same name wins.
            if (flag != null && !string.IsNullOrEmpty(flag.name))
                flagLookup[flag.name] = flag;
        }

        collectibles = Sized(collectibles, CollectibleSlots());
        fellaNotes = Sized(fellaNotes, FELLA_NOTES_START);
        if (worldCounts == null)
            worldCounts = new List<WorldCounts>();
        foreach (WorldCounts wc in worldCounts)
        {
            if (wc != null)
                wc.counts = Sized(wc.counts, CollectibleSlots());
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
        if (flagLookup == null)
            Initialize();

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
        int i = (int)type;
        if (collectibles == null || i >= collectibles.Length)
            return 0;
        return collectibles[i];
    }

    /// <summary>
    /// Amount may be 0 or negative. Positive amounts are also credited to the current world, so
    /// per-world counts are what was collected there.
    /// </summary>
    public void AddCollectible(Collectible.CollectibleType type, int amount)
    {
        collectibles = Sized(collectibles, CollectibleSlots());
        collectibles[(int)type] += amount;

        if (amount > 0 && GlobalHub.Instance != null)
        {
            World world = GlobalHub.Instance.GetWorld();
            if (world != null)
                GetWorldCounts(world.name, true).counts[(int)type] += amount;
        }
    }

    public int GetCollectiblePerWorld(Collectible.CollectibleType type, World world)
    {
        if (world == null)
            return 0;
        WorldCounts wc = GetWorldCounts(world.name, false);
        int i = (int)type;
        if (wc == null || wc.counts == null || i >= wc.counts.Length)
            return 0;
        return wc.counts[i];
    }

    public int GetFellaNotes(int index)
    {
        if (fellaNotes == null || index < 0 || index >= fellaNotes.Length)
            return 0;
        return fellaNotes[index];
    }

    /// <summary>
    /// Feeding spends the notes: they move from the NOTE total to this fella.
    /// </summary>
    public void AddFellaNote(int index, int amount)
    {
        if (index < 0)
            return;
        fellaNotes = Sized(fellaNotes, Math.Max(FELLA_NOTES_START, index + 1));
        fellaNotes[index] += amount;
        collectibles = Sized(collectibles, CollectibleSlots());
        collectibles[(int)Collectible.CollectibleType.NOTE] -= amount;
    }

    private WorldCounts GetWorldCounts(string world, bool create)
    {
        if (worldCounts == null)
            worldCounts = new List<WorldCounts>();
        foreach (WorldCounts wc in worldCounts)
        {
            if (wc != null && wc.world == world)
            {
                wc.counts = Sized(wc.counts, CollectibleSlots());
                return wc;
            }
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

    // The same array if it is long enough, otherwise a longer copy.
    private static int[] Sized(int[] array, int length)
    {
        if (array == null)
            return new int[length];
        if (array.Length < length)
            Array.Resize(ref array, length);
        return array;
    }
}
