/*
 * Empty component: Start and Update have no bodies, so it adds no behaviour.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
