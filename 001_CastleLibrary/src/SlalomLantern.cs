/*
 * An empty marker component with no fields or behavior.
 */
using UnityEngine;

public class SlalomLantern : MonoBehaviour
{
    
}
