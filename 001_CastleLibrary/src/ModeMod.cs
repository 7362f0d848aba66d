/*
 * Returns the multiplier for the current game mode: hardMod for HARD, easyMod for EASY, and
 * normalMod for any other mode.
 */
using UnityEngine;

public class ModeMod : MonoBehaviour
{
    public float easyMod = 1;    
    public float normalMod = 1;
    public float hardMod = 1;
    public float GetMod()
    {
        if (GlobalHub.Instance.mode == GlobalHub.Mode.HARD)
        {
            return hardMod;
        }
        else if (GlobalHub.Instance.mode == GlobalHub.Mode.EASY)
        {
            return easyMod;
        }
        return normalMod;
    }
}
