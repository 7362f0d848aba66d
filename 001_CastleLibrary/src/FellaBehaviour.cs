/*
 * Sets the child animator's Random parameter to a fresh random value every frame.
 */
using UnityEngine;

public class FellaBehaviour : MonoBehaviour
{
    public void Update()
    {
        GetComponentInChildren<Animator>().SetFloat("Random", Random.value);
    }
}
