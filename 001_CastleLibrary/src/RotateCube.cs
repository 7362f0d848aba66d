using UnityEngine;

public class RotateCube : MonoBehaviour
{
    //currently obsolete due to massive color change
    //but a good way to track change positio
    Vector3 prevPosition;
    /// <summary>
    /// changePosition holds last frame's movement before snapping under the player, so it reflects
    /// outside movement only.
    /// </summary>
    Vector3 changePosition;
    void Start()
    {
        prevPosition = transform.position;
    }

    void Update()
    {
        changePosition = transform.position - prevPosition;

        Vector3 playerPos = GlobalHub.Instance.player.transform.position;
        Vector3 newPos = new Vector3(playerPos.x, transform.position.y, playerPos.z);
        // The player's x and z are copied while this object keeps its own height.
        transform.position = newPos;

        prevPosition = transform.position;
    }

    public Vector3 GetChangePosition()
    {
        return changePosition;
    }
}
