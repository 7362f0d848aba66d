/*
 * On Awake, turns the sibling CRTEffect on or off to match the saved blur-filter setting.
 */
using UnityEngine;

public class CRTOnCamera : MonoBehaviour {
    public void Awake() {
        GetComponent<CRTEffect>().enabled = PlayerPrefHandler.blurFilterEnabled;
    }
}
