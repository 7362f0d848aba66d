/*
 * Holds a reference to a Cutscene for other components to read.
 */
using UnityEngine;

public class CollectCutscene : MonoBehaviour
{
	public Cutscene cutscene;
}
