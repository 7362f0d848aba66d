/*
 * Holds a list of the encyclopedia slots on one page.
 */
using System.Collections.Generic;
using UnityEngine;

public class EncyclopediaPage : MonoBehaviour
{
	public List<EncyclopediaSlot> slots;
}
