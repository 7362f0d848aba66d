using System;
using System.Collections.Generic;
using UnityEngine;

public class TileConfiguration : MonoBehaviour
{
    public List<bool> config;
    public TileListener listener;
    public List<int> fixedTiles; //Tiles that do not matter for configuration success

    // Update is called once per frame
    void Update()
    {
        // Uses the raw flipped field, not IsFlipped. The config must have an entry for every tile
        // index.
        List<Tile> tiles = listener.tiles;

        int i = 0;
        bool success = true;

        foreach (Tile t in tiles)
        {
            // Indices listed in fixedTiles are skipped, whatever their state.
            if (!fixedTiles.Contains(i) && t.flipped != config[i])
                success = false;
            i++;
        }

        if (success)
            listener.Success();
    }
}
