/*
 * Fills one file-select row for save slot num: it loads that slot into a temporary Save instance,
 * reads the fella and card counts and a first-entry flag, updates the text and badge sprites, then
 * destroys the temporary object. A slot whose CAVE_FIRST_ENTRY flag is off counts as new and shows
 * the localized new-file text in place of a count. IsNewFile reports the result of the latest
 * Open.
 */
using UnityEngine;
using UnityEngine.Localization;
using TMPro;

public class FileRow : MonoBehaviour {
    [Range(1, 3)] public int num;
    public Save savePrefab;

    public LocalizedString stringNewFile;

    public TextMeshProUGUI textDisplayFellaCount;
    public GameObject spriteFella;
    public GameObject spriteAllFellas;
    public GameObject spriteAllCards;

    private bool isNewFile;

    public void Open() {
        Save save = Instantiate(savePrefab);
        SaveHandler.LoadFile(save, num);
        save.Initialize();

        int setFella = save.GetCollectible(Collectible.CollectibleType.FELLA);
        int setCard = save.GetCollectible(Collectible.CollectibleType.CARD);

        isNewFile = !save.GetFlag("CAVE_FIRST_ENTRY").On();

        if (isNewFile) {
            textDisplayFellaCount.text = stringNewFile.GetLocalizedString();
            spriteFella.SetActive(false);
        } else {
            textDisplayFellaCount.text = "" + setFella;
            spriteFella.SetActive(true);
        }

        // Badges show only on exact matches: all fellas when the count equals Sage.FLIGHT_REQ, all
        // cards at 36.
        spriteAllFellas.SetActive(setFella == Sage.FLIGHT_REQ);
        spriteAllCards.SetActive(setCard == 36);
        
        Destroy(save.gameObject);
    }
    public bool IsNewFile() {
        return isNewFile;
    }
}
