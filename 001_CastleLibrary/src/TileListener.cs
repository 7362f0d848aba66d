using System.Collections.Generic;
using UnityEngine;

public class TileListener : MonoBehaviour
{
    public List<Tile> tiles;
    public Cutscene successCutscene;

    private bool success = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Success()
    {
        // The success cutscene plays at most once for this instance.
        if (!success)
        {
            success = true;
            GlobalHub.Instance.SetCutscene(successCutscene);
        }
    }
}
