using UnityEngine;

public class RotateUnscaled : MonoBehaviour {
    public float speed = 32f;
    public Vector3 axis = new Vector3(0,1,0);

    // Update is called once per frame
    void Update() {
        // Unscaled time keeps it rotating even when the time scale is zero.
        transform.Rotate(axis, Time.unscaledDeltaTime * speed);
    }
}
