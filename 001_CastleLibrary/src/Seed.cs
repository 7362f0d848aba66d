/*
 * A carryable seed that grows a plant where it lands on an accepted surface. A collision on a
 * shallow slope checks the ground below and breaks the seed if that ground is wrong. Any other
 * collision checks the surface behind for a sideways plant and plays a sound if none grows. A seed
 * with any sogginess does not grow.
 */
using System.Collections.Generic;
using UnityEngine;

public class Seed : Carryable
{
    public GameObject plant;
    public GameObject sidewaysPlant;
    int soggy = 0;

    public List<Material> acceptedMaterials;
    public List<Material> acceptedWallMaterials;

    private void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "Water")
        {
            // Water adds 3 per physics step and Update removes 1 per frame, so a seed leaving
            // water at 5 is dry after five frames.
            soggy = Mathf.Clamp(soggy + 3, 0, 5);
        }
    }

    public new void Update()
    {
        base.Update();
        soggy = Mathf.Clamp(soggy - 1, 0, 5);
    }

    protected override void HandleCollision(Collision collision)
    {
        if (collision.gameObject.GetComponent<Whackable>())
        {
            collision.gameObject.GetComponent<Whackable>().Whack(type, this.gameObject);
        }

        if (CastleLibrary.IsBetweenGivenSlopes(collision.GetContact(0).normal, 0, 0.6f))
        {
            CheckSurface(Vector3.down, true, acceptedMaterials, plant, false);
        }
        else if (!CheckSurface(new Vector3(0, 0, -1), false, acceptedWallMaterials, sidewaysPlant, true) 
            && GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public void Break()
    {
        MakeBreakParticles();
        Destroy(this.gameObject);
    }

    private bool CheckSurface(Vector3 direction, bool destroyIfWrong, List<Material> mats, GameObject toGrow, bool sideways)
    {
        // The ray starts at the sphere collider's centre and reaches 0.5 units, hitting only the
        // Default layer.
        Ray ray = new Ray(transform.position + GetComponent<SphereCollider>().center, direction);
        RaycastHit ground;
        Physics.Raycast(ray, out ground, 0.5f, (1 << LayerMask.NameToLayer("Default")));

        // DEBUG LINE
        Debug.DrawRay(ray.origin, ray.direction, Color.red);

        Material mat = CastleLibrary.GetColliderMaterial(ground);

        bool grow = false;
        if (mat)
        {
            print("Checking against: " + mat.name);

            foreach (Material m in mats)
            {
                print("Acceptable Mat: " + m.name);
                // Matching is by name containment, so an accepted material also matches names that
                // include it, such as instance copies.
                if (mat.name.Contains(m.name))
                {
                    grow = true;
                    break;
                }
            }
        }
        else
        {
            Debug.LogWarning("Material is null - NOT growing seed");
            grow = false;
        }

        // This runs after the material test, so it overrides a match.
        if (sideways && transform.localPosition.z > -75)
        {
            Debug.Log("Prevented sideways grow, because local position z is greater than -75: " + transform.localPosition.z, this);
            grow = false;
        }

        if (grow && soggy <= 0)
        {
            GameObject spawned = Instantiate(toGrow);
            Vector3 spawnPosition = transform.position;
            if (sideways)
            {
                // Sideways plants are raised 0.75 units above the seed.
                spawnPosition.y += 0.75f;
            }
            spawned.transform.position = spawnPosition;
            Destroy(this.gameObject);
            return true;
        }
        else
        {
            if (soggy > 0)
                print("Soggy, won't grow");
            else
                print("Material " + (mat ? mat.name : "null") + " is not growable");

            // Only the ground check breaks the seed on failure; the wall check leaves it whole.
            if (destroyIfWrong)
            {
                Break();
            }

            return false;
        }
    }
}
