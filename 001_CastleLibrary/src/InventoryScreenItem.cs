/*
 * Shows the Image on each enable only if the named save flag is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryScreenItem : MonoBehaviour {
    public string flag;
    public void OnEnable() {
        GetComponent<Image>().enabled = GlobalHub.Instance.save.GetFlag(flag).on;
    }
}
