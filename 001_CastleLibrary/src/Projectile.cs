/*
 * Flies straight along its forward axis at a fixed speed. It removes itself when its Timer of 360
 * runs out or when a growing sphere overlaps anything on the Default layer. Only the overlap case
 * spawns destructionEffect, and popSound plays in both cases.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    private Timer duration = new Timer(360);
    /// <summary>
    /// Static fields are initialised before any instance exists, so this reads 0.1 even though
    /// minRadius is declared further down.
    /// </summary>
    private float radius = minRadius;

    private static readonly float speed = 24;
    private static readonly float minRadius = 0.1f;
    private static readonly float maxRadius = 0.3f;

    public GameObject destructionEffect;
    public GameObject endEffect;

    public AudioSolo createSound;
    public AudioSolo popSound;

    void Start()
    {
        duration.Reset();

        transform.GetChild(0).Rotate(Vector3.up, Random.value * 360);
    }

    void Update()
    {
        duration.Update();

        if(!duration.Active())
        {
            DestroyThis(false);
        }

        // The radius grows by 0.5 per second from 0.1 and caps at 0.3, which it reaches after 0.4
        // seconds.
        radius = Mathf.Clamp(radius + Time.deltaTime * 0.5f, minRadius, maxRadius);

        //move
        transform.position += speed * Time.deltaTime * transform.forward;

        //check for collision
        if(Physics.OverlapSphere(transform.position, radius, 1 << LayerMask.NameToLayer("Default")).Length != 0)
        {
            DestroyThis(true);
        }
    }

    private void DestroyThis(bool makeParticles)
    {
        if(makeParticles)
        {
            GameObject particles = Instantiate(destructionEffect);
            particles.transform.SetPositionAndRotation(transform.position, transform.rotation);
        }

        popSound.Play();
        
        Destroy(gameObject);
    }
}
