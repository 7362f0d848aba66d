/*
 * Destroys its own GameObject once a Timer of 5, reset in Start, is no longer active.
 */
using UnityEngine;

public class PotionHitbox : MonoBehaviour
{
    private Timer duration = new Timer(5);

    void Start()
    {
        duration.Reset();
    }

    void Update()
    {
        duration.Update();

        if(!duration.Active())
        {
            Destroy(gameObject);
        }
    }
}
