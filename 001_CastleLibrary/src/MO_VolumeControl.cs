/*
 * Menu option that shifts global volume by direction times 0.1, clamped to 0–1, then applies it.
 */
using UnityEngine;

public class MO_VolumeControl : MenuOption {
    public int direction = 1;

    public override bool OnSelect() {
        PlayerPrefHandler.volumeGlobal = Mathf.Clamp01(PlayerPrefHandler.volumeGlobal + direction * 0.1f);
        PlayerPrefHandler.Instance.Apply();

        return true;
    }
}
