/*
 * Empty component: Start and Update have no bodies, so it adds nothing.
 */
using UnityEngine;

public class PrincessCollectible : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
