/*
 * Plays a footstep sound chosen from the surface material under the player, each with a small
 * random pitch spread. Active hover boots add a jingle. While the boots are doing their thing, the
 * jingle replaces the surface step entirely.
 */
using UnityEngine;

public class PlayFootstep : MonoBehaviour
{
	const float footstepVar = 0.1f;
	public AudioSource grass, stone, sand, water, wood, metal, jingle;

	public void FootstepSFX()
	{
		if (GlobalHub.Instance.player.HoverBootsActive())
		{
			PlayFootstepSFX (jingle);
			if (GlobalHub.Instance.player.HoverBootsDoingTheirThing())
				return;
		}

		string mat = GlobalHub.Instance.player.footstepMat;

		// Removes the 11-character " (Instance)" suffix that Unity adds to instanced material
		// names, so the lookup sees the base name.
		if(mat.Length > 11 && mat.Contains("(Instance"))
			mat = mat.Substring(0, mat.Length - 11);

		switch (FootstepHandler.Instance.GetFootstepType(mat))
		{
			case FootstepHandler.FootstepType.GRASS:
				PlayFootstepSFX(grass);
				break;
			case FootstepHandler.FootstepType.STONE:
				PlayFootstepSFX(stone);
				break;
			case FootstepHandler.FootstepType.SAND:
				PlayFootstepSFX(sand);
				break;
			case FootstepHandler.FootstepType.WATER:
				PlayFootstepSFX(water);
				break;
			case FootstepHandler.FootstepType.WOOD:
				PlayFootstepSFX(wood);
				break;
			case FootstepHandler.FootstepType.METAL:
				PlayFootstepSFX(metal);
				break;
			// NONE plays nothing, while types not listed here fall back to grass.
			case FootstepHandler.FootstepType.NONE:
                break;
			default:
				PlayFootstepSFX(grass);
				break;
		}
	}

	void PlayFootstepSFX(AudioSource source)
	{
		float standardPitch = 1f;
		float variation = footstepVar;
		// The jingle gets a much narrower spread than ordinary steps.
		if (source == jingle)
			variation = 0.02f;
		// Pitch lies within 1 ± variation/2: 0.95 to 1.05 for steps and 0.99 to 1.01 for the
		// jingle.
		float pitch = Random.value * variation + (standardPitch - (variation / 2));

		source.pitch = pitch;
		source.Play();
	}
}
