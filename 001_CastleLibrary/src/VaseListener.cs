/*
 * Counts broken vases; when the eighth breaks, the hidden object is enabled and moved to that
 * vase's position.
 */
using UnityEngine;

public class VaseListener : MonoBehaviour
{
    private readonly int MAX_VASES = 8;
    public GameObject fellaToSpawn;
    private int vasesBroken = 0;

    public void BreakVase(Vase vase)
    {
        vasesBroken++;
        if (vasesBroken == MAX_VASES)
        {
            fellaToSpawn.SetActive(true);
            fellaToSpawn.transform.position = vase.transform.position;
        }
        // Breaks past eight only log a message; the object is not moved again.
        if (vasesBroken > MAX_VASES)
        {
            print("Too many vases!: " + vasesBroken + " found, should only be: " + MAX_VASES);
        }
    }
}
