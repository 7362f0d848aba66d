/*
 * Rolls a player-controlled fella by adding Rigidbody forces from the Move input, relative to the
 * camera's horizontal facing.
 */
using UnityEngine.InputSystem;
using UnityEngine;


public class FellaPlayable : MonoBehaviour {
    public PlayerInput playerInput;
    public float speed;
    public Camera cam;
    private InputAction moveAction;
    private Rigidbody body;

    private void Awake() {
        moveAction = playerInput.actions.FindAction("Move");
        body = GetComponent<Rigidbody>();
        // The initial nudge has x and z each in [0,1], so it never points toward negative x or z.
        Vector3 randomVector = new Vector3(Random.value, 0f, Random.value);
        body.AddForce(randomVector);
    }

    private void FixedUpdate() {
        Vector2 moveVector = moveAction.ReadValue<Vector2>();
        Vector3 applyForce = new Vector3(0f, 0f, 0f);
        // Camera axes are flattened to XZ and normalized so camera pitch does not weaken the push;
        // input y drives forward and input x drives right.
        Vector3 normal = new Vector3(cam.transform.forward.x, 0f, cam.transform.forward.z);
        normal.Normalize();
        applyForce += normal * speed * moveVector.y;
        normal = new Vector3(cam.transform.right.x, 0f, cam.transform.right.z);
        normal.Normalize();
        applyForce += normal * speed * moveVector.x;
        body.AddForce(applyForce);
    }
}
