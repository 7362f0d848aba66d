/*
 * Controls an object the player can carry, drop or throw. Release is called by both Throw and
 * Drop. It loosens the rigidbody constraints and starts a lifetime timer and an expand timer.
 * Update then adds extra vertical force to thrown objects, enlarges the sphere colliders once, and
 * destroys the object when its lifetime ends or it falls below DEPTH_MIN. After release, a
 * collision can whack a Whackable and then break the object, stick it once, or settle it on a
 * shallow surface. PickUp clears the released state and ends the lifetime timer.
 */
using System;
using UnityEngine;

public class Carryable : MonoBehaviour
{
    protected readonly int DEPTH_MIN = -200;
    protected bool released;
    protected bool thrown;

    protected bool expanded;
    protected Timer releaseTimer;

    protected Timer expandTimer = new Timer(10);

    // sfx
    public AudioSolo breakSFX;
    public GameObject breakParticles;

    public int lifetime = 180;

    public Whackable.WhackType type = Whackable.WhackType.THROW;
    public float hVel = 320;
    public float yVel = 96;
    public float spinPow = 4;
    public float gravMod;
    public bool breaks = true;
    public bool setToForward;
    public RigidbodyConstraints originalConstraints;
    public RigidbodyConstraints thrownConstraints1;
    public RigidbodyConstraints thrownConstraints2;
    public bool sticky;

    public void Awake()
    {
        // A lifetime of zero means the object never expires in practice, because the timer gets
        // the largest int instead.
        if (lifetime == 0) lifetime = Int32.MaxValue;
        releaseTimer = new Timer(lifetime);
        originalConstraints = GetComponent<Rigidbody>().constraints;
    }

    public void Update()
    {
        releaseTimer.Update();
        expandTimer.Update();
        if (released)
        {
            if (thrown)
                GetComponent<Rigidbody>().AddForce(new Vector3(0, gravMod, 0));
            // The expanded flag is never cleared, so this runs once per object, when the expand
            // timer runs out after a release. Each sphere collider grows by a quarter (a radius of
            // 0.4 becomes 0.5) and is switched on.
            if (!expanded && !expandTimer.Active())
            {
                expanded = true;
                foreach (SphereCollider c in GetComponents<SphereCollider>())
                {
                    c.radius *= 1.25f;
                    c.enabled = true;
                }
            }
        }
        if ((released && !releaseTimer.Active()) || transform.position.y < DEPTH_MIN) Destroy(gameObject);
        // Recorded each frame so that ResetMe can put a released object back at where it stood at
        // the end of the last Update.
        prevPosition = transform.position;
    }

    public void Throw(Vector3 dir)
    {
        Release();
        thrown = true;
        // Only the horizontal part of dir is kept, scaled to hVel, and yVel becomes the upward
        // part. For example, dir (3,5,4) gives (0.6,0,0.8)*320, then y=96, so the force is
        // (192,96,256).
        Vector3 OBV = dir;
        OBV.y = 0;
        OBV = (OBV.normalized) * hVel;
        OBV.y = yVel;
        GetComponent<Rigidbody>().AddForce(OBV);
        // Pushing at an off-centre point adds spin as well as the launch force.
        GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(spinPow, spinPow, spinPow), transform.position + new Vector3(-0.5f, -0.5f, -0.5f));
    }
    public void Drop(Vector3 dir)
    {
        Release();
    }

    private void Release()
    {
        released = true;
        // Both constraint sets are combined when they differ; when they are equal, the single set
        // is used.
        if(thrownConstraints1 != thrownConstraints2)
            GetComponent<Rigidbody>().constraints = thrownConstraints1 | thrownConstraints2;
        else
            GetComponent<Rigidbody>().constraints = thrownConstraints1;
        releaseTimer.Reset();
        expandTimer.Reset();
        if (GetComponentInChildren<Shadow>(true))
            GetComponentInChildren<Shadow>(true).gameObject.SetActive(true);

    }
    private void ResetMe()
    {
        if (released) transform.position = prevPosition;
        GetComponent<Rigidbody>().constraints = originalConstraints;
        if (GetComponentInChildren<Shadow>())
            GetComponentInChildren<Shadow>().gameObject.SetActive(false);
    }
    Vector3 prevPosition;

    public void OnCollisionEnter(Collision collision)
    {
        if (released) HandleCollision(collision);
    }

    public void PickUp()
    {
        released = false;
        releaseTimer.End();
    }

    bool stuck = false;
    protected virtual void HandleCollision(Collision collision)
    {

        if (collision.gameObject.GetComponent<Whackable>() && 
            collision.gameObject.GetComponent<Whackable>().Whack(type, this.gameObject))
        {
            // Only a whack that reports success starts hitlag, using the hitlag type of the object
            // that was hit.
            GlobalHub.Instance.ResetHitlag(collision.gameObject.GetComponent<Whackable>().hitlagType, true);
        }
        if (breaks)
        {
            MakeBreakParticles();
            Destroy(this.gameObject);
        }
        else if(sticky && !stuck)
        {
            ResetMe();
            releaseTimer.Reset();
            transform.localScale *= 2;
            stuck = true;
        }
        else if (CastleLibrary.IsBetweenGivenSlopes(collision.GetContact(0).normal, 0, 0.3f))
        {
            ResetMe();
        }
    }

    protected void MakeBreakParticles()
    {
        if (breakParticles != null)
        {
            GameObject particles = Instantiate(breakParticles, transform);
            particles.transform.SetParent(null);
            particles.transform.rotation = new Quaternion();
        }
        if (breakSFX != null)
            breakSFX.Play();
    }

    public virtual void PlayerIsHovering(bool v)
    {

    }
}
