/*
 * Fills one menu row with a world's collectible totals when the menu opens. Fellas, notes and
 * cards are each read from the save. Each row is filled and coloured by LoadTotals, which also
 * reports whether that row is done. The world name is coloured as complete only when all three
 * rows are done. A world not yet entered shows "???" and hides all three rows.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TotalsRow : MenuOption
{
	public World world;
	public GameObject fellaTotals, noteTotals, cardTotals;
	public TextMeshProUGUI worldName, currentFellas, maxFellas, currentNotes, maxNotes, currentCards, maxCards;
	public Image bg;
	public Color colorIncomplete, colorComplete, colorNotEntered, colorEntered;

	public override void Open()
	{
		base.Open();

		Save save = GlobalHub.Instance.GetSave();

		// With no world set the row is left as it was and only an error is logged.
		if (world == null)
		{
			Debug.LogError("World is null!", this);
			return;
		}

        if (world.HasBeenEntered())
		{
			bg.color = colorEntered;

			//Stats
			worldName.text = world.displayName.GetLocalizedString();
			bool fellasRowDone = LoadTotals(fellaTotals, save.GetCollectiblePerWorld(Collectible.CollectibleType.FELLA, world), //current feller based on type
				world.MAX_FELLAS, //Max show total is only valid if this world contains fellas
				currentFellas, maxFellas);
			bool notesRowDone = LoadTotals(noteTotals, save.GetCollectiblePerWorld(Collectible.CollectibleType.NOTE, world), world.MAX_NOTES, currentNotes, maxNotes);
			bool cardRowDone = LoadTotals(cardTotals, save.GetCollectiblePerWorld(Collectible.CollectibleType.CARD, world), world.MAX_CARDS, currentCards, maxCards);

			// A hidden row still counts as done, so a world with no cards can still show as
			// complete.
			worldName.color = fellasRowDone && notesRowDone && cardRowDone ? colorComplete : colorIncomplete;
		}
		else
		{
			bg.color = colorNotEntered;
			worldName.text = "???";
			fellaTotals.SetActive(false);
			noteTotals.SetActive(false);
			cardTotals.SetActive(false);
		}
	}

	/// <summary>
	/// Shows or hides one totals row and colours its numbers. It returns whether the current count
	/// equals the maximum.
	/// </summary>
	private bool LoadTotals(GameObject totals, int curr, int max, TextMeshProUGUI currText, TextMeshProUGUI maxText)
	{
		// Computed before the max check, so max 0 with curr 0 returns true. For example, 3 of 5
		// shows the incomplete colour and returns false.
		bool complete = curr == max;

		if (max == 0) //Don't show row if there's no collectibles of this type
		{
			totals.SetActive(false);
		}
		else
		{
			totals.SetActive(true);

			currText.text = "" + curr;
			maxText.text = "" + max;

			Color color = colorIncomplete;
			if (complete)
				color = colorComplete;

			currText.color = color;
			maxText.color = color;
		}

		return complete;
	}

	/// <summary>
	/// Returns false, so selecting this row does nothing.
	/// </summary>
	public override bool OnSelect()
	{
        return false;
	}
}
