/*
 * Every frame, shows the 0–1 camera sensitivity as a rounded percentage, e.g. 0.5 shows "50%".
 */
using UnityEngine;
using TMPro;

public class CameraSensitivityDisplay : MonoBehaviour {
    private void Update() {
        GetComponent<TextMeshProUGUI>().text = Mathf.Round(PlayerPrefHandler.cameraSensitivity * 100f) + "%";
    }
}
