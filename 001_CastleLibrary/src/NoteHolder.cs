/*
 * Start and Update are empty, so this component adds no behaviour of its own.
 */
using UnityEngine;

public class NoteHolder : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
