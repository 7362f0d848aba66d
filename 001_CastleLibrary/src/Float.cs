/*
 * A whackable physics object that floats while inside Water-tagged triggers and is pushed by
 * ATTACK and DIVE whacks.
 */
using UnityEngine;

public class Float : Whackable {
    public float bouyancy = 4.8f;
    public float WEAKNESS = 10f;
    public float floor = 1f;
    public float gravFric = .9f;
    public float yAddition = 1f;
    private bool underwater;
    public AudioSource whackSFX;

    private void Start() {

    }

    private void Update() {
        if(underwater) {
            // Upward force applies only at or below floor while in water, so the object bobs
            // around that height.
            float buoy = transform.position.y > floor ? 0f : 1f;
            GetComponent<Rigidbody>().AddForce(0f, buoy * bouyancy, 0f);
        }
        // Vertical velocity is scaled by gravFric every frame, so at 0.9 a speed of -10 becomes
        // -9; this damps falls and bounces at a per-frame rather than per-second rate.
        GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x,
            GetComponent<Rigidbody>().velocity.y * gravFric,
            GetComponent<Rigidbody>().velocity.z);
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Water")
            underwater = true;
    }

    private void OnTriggerExit(Collider other) {
        if(other.tag == "Water")
            underwater = false;
    }

    protected override bool HandleWhack(WhackType type, GameObject source) {
        if(type == WhackType.ATTACK) {
            // The push points away from the whacker, with yAddition added to the unit vector: a
            // source one unit to the west gives (1,1,0) × WEAKNESS.
            Vector3 dir = transform.position - source.transform.position;
            dir = dir.normalized;
            dir.y += yAddition;
            GetComponent<Rigidbody>().AddForce(WEAKNESS * dir);
            whackSFX.Play();
            return true;
        } else if(type == WhackType.DIVE) {
            GetComponent<Rigidbody>().AddForce(0f, -WEAKNESS, 0f);
            whackSFX.Play();
            return true;
        }
        // Other whack types are left unhandled.
        return false;
    }
}
