using UnityEngine;

/// <summary>
/// Scales a dialog up or down toward a target scale, starting hidden.
/// </summary>
public class DialogGraphic : MonoBehaviour
{
	private readonly Vector3 scale = new Vector3(1, 1, 1);

	private Vector3 targetScale;

	public AudioSource appear;
	public AudioSource disappear;

	private void Start()
	{
		targetScale = new Vector3(0, 0, 1);
	}

	// Update is called once per frame
	void Update()
	{
		// Eases 10 * deltaTime of the remaining gap per frame (about a sixth at 60 fps), so it
		// slows near the target.
		GetComponent<RectTransform>().localScale = Vector3.Lerp(GetComponent<RectTransform>().localScale, targetScale, 10 * Time.deltaTime);
	}

	public void Open()
	{
		appear.Play();
		targetScale = scale;
	}

	public void Close()
	{
		// Warps close it too, so the sound plays only when it was open.
		if (targetScale == scale)
			disappear.Play();
		targetScale = new Vector3(0, 0, 1);
	}
}
