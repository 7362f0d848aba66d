/*
 * Plays the named Animator state each time the object is enabled.
 */
using UnityEngine;

public class SetAnimation : MonoBehaviour
{
    public string anim;

    public void OnEnable()
    {
        GetComponent<Animator>().Play(anim);
    }
}
