/*
 * Shows the linked fella's remaining note count every frame; the count can be zero or negative.
 */
using UnityEngine;
using TMPro;

public class FellaThoughtCloud : MonoBehaviour {
    public FellaHatched fh;
    public TextMeshPro tm;

    public void Update() {
        tm.text = "" + fh.GetNotesRequired();
    }
}
