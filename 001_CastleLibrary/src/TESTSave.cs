using UnityEngine;

/// <summary>
/// This component has no behavior.
/// </summary>
public class TESTSave : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}
}
