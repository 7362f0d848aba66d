/*
 * Each late frame, moves this object to follow the player on the chosen axes with per-axis
 * offsets. It can clamp every matched axis to one shared min–max range, then writes the result
 * through an overridable setter.
 */
using UnityEngine;

public class MatchPlayerPosition : MonoBehaviour {
    public bool matchX = true;
    public bool lockX = false;
    public bool matchY = true;
    public bool lockY = false;
    public bool matchZ = true;
    public bool lockZ = false;
    public float min;
    public float max;

    public float offsetX;
    public float offsetY;
    public float offsetZ;

    public bool clamp;

    void LateUpdate() {
        var newPosition = transform.position;
        var playerPosition = GlobalHub.Instance.player.transform.position;

        // X
        if (matchX && !lockX) {
            newPosition.x = playerPosition.x + offsetX;
        }
        // Clamping still runs on a locked axis, so a kept value is pulled into range; for example,
        // x of 12 with max 10 becomes 10.
        if (matchX && clamp) {
            newPosition.x = Mathf.Clamp(newPosition.x, min, max);
        }

        // Y
        if (matchY && !lockY) {
            newPosition.y = playerPosition.y + offsetY;
        }
        if (matchY) {
            if (clamp) {
                newPosition.y = Mathf.Clamp(newPosition.y, min, max);
            }
        }

        // Z
        if (matchZ && !lockZ) {
            newPosition.z = playerPosition.z + offsetZ;
        }
        if (matchZ) {
            if (clamp) {
                newPosition.z = Mathf.Clamp(newPosition.z, min, max);
            }
        }

        SetPosition(newPosition);
    }

    /// <summary>
    /// Subclasses can override this to change how the computed position is applied.
    /// </summary>
    protected virtual void SetPosition(Vector3 newPosition) {
        transform.position = newPosition;
    }
}
