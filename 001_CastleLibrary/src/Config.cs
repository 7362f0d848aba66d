/*
 * Holds camera input preferences, turning each axis-inversion option into a −1 or 1 multiplier.
 * Save and Load persist all three options in PlayerPrefs as 1 or 0.
 */
using UnityEngine;

public class Config : MonoBehaviour
{
    public bool X_AXIS_INVERTED = true;
    public bool Y_AXIS_INVERTED = true;

    public bool CAMERA_TURN_TRACKING = true;

    public float XAxisMod()
    {
        return X_AXIS_INVERTED ? -1f : 1f;
    }

    public float YAxisMod()
    {
        return Y_AXIS_INVERTED ? -1f : 1f;
    }

    public void Save()
    {
        // Stored as 1 or 0; Load treats only 1 as true.
        PlayerPrefs.SetInt("X_AXIS_INVERTED", X_AXIS_INVERTED ? 1 : 0);
        PlayerPrefs.SetInt("Y_AXIS_INVERTED", Y_AXIS_INVERTED ? 1 : 0);
        PlayerPrefs.SetInt("CAMERA_TURN_TRACKING", CAMERA_TURN_TRACKING ? 1 : 0);
    }

    public void Load()
    {
        // A key never saved reads as 1, the field defaults.
        X_AXIS_INVERTED = PlayerPrefs.GetInt("X_AXIS_INVERTED", 1)==1;
        Y_AXIS_INVERTED = PlayerPrefs.GetInt("Y_AXIS_INVERTED", 1) == 1;
        CAMERA_TURN_TRACKING = PlayerPrefs.GetInt("CAMERA_TURN_TRACKING", 1) == 1;
    }
}
