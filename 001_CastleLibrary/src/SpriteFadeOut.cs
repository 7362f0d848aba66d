/*
 * Fades the sprite from opaque to transparent over duration, setting alpha to one minus the
 * timer's progress.
 */
using UnityEngine;

public class SpriteFadeOut : MonoBehaviour
{
	private Timer alphaTimer = new Timer(60);
	public int duration = 60;

	void Awake()
	{
		alphaTimer = new Timer(duration);
		alphaTimer.Reset();
	}

	void Update()
	{
		alphaTimer.Update();

		//ALPHA = 1 - PERCENT
		float alpha = 1 - alphaTimer.GetPercent();
		GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
	}
}
