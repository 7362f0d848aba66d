using System;
using UnityEngine;

/// <summary>
/// Fades this object's _Tint alpha in as the player approaches, until the parent ModelFadeIn is
/// activated.
/// </summary>
public class SetAlphaBasedOnPlayerProximity : MonoBehaviour
{
	private float a;

	public float mDistance, distMod;

	void Update()
	{
		ModelFadeIn fadeScript = GetComponentInParent<ModelFadeIn>();

		if (fadeScript.activated)
			return;

		float actualDist = Vector3.Distance(transform.position, GlobalHub.Instance.GetPlayer().transform.position);

		// Example: mDistance 10 and distMod 0.5 give alpha 0.5 at distance 9, full alpha at 8 or
		// closer, and 0 at 10 or beyond.
		a = Mathf.Clamp((mDistance - actualDist) * distMod, 0, 1);

		//Iterate through this object's renderers and change their alphas - if the shader has a tint...
		Renderer[] r = GetComponents<Renderer>();
		foreach (Renderer x in r)
		{
			foreach (Material m in x.materials)
			{
				try
				{
					// Set tint
					Color tint = m.GetColor("_Tint");
					tint.a = a;
					m.SetColor("_Tint", tint);
				}
				catch (Exception e) //...if not
				{
					// A failure on one material is logged and the loop continues.
					Debug.LogError(e, this);
				}
			}
		}
	}
}
