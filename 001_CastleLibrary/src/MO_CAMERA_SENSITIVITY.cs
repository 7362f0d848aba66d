/*
 * Menu option that steps camera sensitivity by 0.1 times direction, clamps it to 0–1 and applies
 * it through PlayerPrefHandler.
 */
using UnityEngine;
using Cinemachine;

public class MO_CAMERA_SENSITIVITY : MenuOption {
    private readonly float sensitivityXBase = 2f * 150f;
    private readonly float sensitivityYBase = 2f;

    public int direction = 1;

    public CinemachineFreeLook fl;

    public override bool OnSelect() {
        float prev = PlayerPrefHandler.cameraSensitivity;

        PlayerPrefHandler.cameraSensitivity += direction * 0.1f;
        PlayerPrefHandler.cameraSensitivity = Mathf.Clamp(PlayerPrefHandler.cameraSensitivity, 0f, 1f);
        
        PlayerPrefHandler.Instance.Apply();

        // Returns false at a limit, e.g. 1.0 + 0.1 clamps back to 1.0, so nothing changed.
        return prev != PlayerPrefHandler.cameraSensitivity;
    }
}
