using UnityEngine;

/// <summary>
/// Seed that turns into a lilypad when it rests in a Mucky or Water trigger after release.
/// </summary>
public class LilypadSeed : Carryable
{
    public GameObject lilypad;

    private void OnTriggerStay(Collider c)
    {
        if (released)
        {
            if (c.gameObject.tag == "Mucky" || c.gameObject.tag == "Water")
            {
                GameObject spawned = Instantiate(lilypad, transform);
                spawned.transform.SetParent(null);
                Destroy(this.gameObject);
                // One lilypad a seed, though the destroy waits for the frame's end.
                released = false;
            }

        }
    }
}
