/*
 * Abstract base for components that carry out a cleanup step through Clean.
 */
using UnityEngine;

public abstract class CleanUp : MonoBehaviour
{
	public abstract void Clean ();
}
