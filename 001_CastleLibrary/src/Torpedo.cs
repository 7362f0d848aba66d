using UnityEngine;

/// <summary>
/// This component has no behavior.
/// </summary>
public class Torpedo : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
