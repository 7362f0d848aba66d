using UnityEngine;
public class MusicVolumeDisplay : MonoBehaviour
{
    void Update()
    {
        // Shows the main music volume as a rounded percent, so 0.756 shows 76%.
        GetComponent<TMPro.TextMeshProUGUI>().text = Mathf.Round(GlobalHub.Instance.musicHandler.mainVolume * 100) + "%";
    }
}
