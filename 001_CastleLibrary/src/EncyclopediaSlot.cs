/*
 * Pairs an encyclopedia entry with a flag name; SetEntry replaces the entry.
 */
using UnityEngine;

public class EncyclopediaSlot : MonoBehaviour
{
	public EncyclopediaEntry entry;
	public string flag;

	public void SetEntry(EncyclopediaEntry entry)
	{
		this.entry = entry;
	}
}
