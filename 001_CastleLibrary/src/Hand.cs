/*
 * Passes the finger count to the child animator each frame. UpdateFingies plays particles and
 * cycles the count 1, 2, 3 and back to 1.
 */
using UnityEngine;

public class Hand : MonoBehaviour
{
    [Range(1, 3)]
    public int fingies = 1;
    public ParticleSystem particles;

    // Update is called once per frame
    void Update()
    {
        GetComponentInChildren<Animator>().SetInteger("Fingies", fingies);
    }

    public int GetFingies()
    {
        return fingies;
    }

    public void UpdateFingies()
    {
        particles.Play();
        fingies++;
        if (fingies == 4)
            fingies = 1;
    }
}
