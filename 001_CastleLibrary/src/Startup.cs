/*
 * MonoBehaviour with an empty Awake and no other members.
 */
using UnityEngine;

public class Startup : MonoBehaviour
{
    private void Awake()
    {
        
    }
}
