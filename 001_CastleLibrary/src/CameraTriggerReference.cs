using UnityEngine;

public class CameraTriggerReference : MonoBehaviour
{
    public float yDisp = -1;

    // Update is called once per frame
    void Update()
    {
        Vector3 newDis = transform.position;
        // Tracks the player's height plus yDisp and keeps its own x and z.
        newDis.y = GlobalHub.Instance.player.transform.position.y + yDisp;
        transform.position = newDis;
    }
}
