/*
 * Orb that sinks at 5 units per second until it would pass minY. It then plays its sound and
 * effect once, grows, fades and destroys itself.
 */
using UnityEngine;
public class MagicOrb : MonoBehaviour 
{
    private Timer tTimer = new Timer(90);
    public float minY;
    public AudioSource sound;
    bool playedSound;
    public ParticleSystem effect;

    void Start()
    {

    }
    void Update()
    {
        tTimer.Update();
        // The new height is only applied while above minY, so the orb stops at its last position
        // above that line.
        float newY = transform.position.y - 5 * Time.deltaTime;
        if (newY <= minY)
        {
            if (!playedSound)
            {
                // The flag keeps the sound and effect to a single play, even though this branch
                // runs on every later update.
                playedSound = true;
                sound.Play();
                effect.Play();
            }

            // Growth compounds: each update multiplies the scale by 1 plus 3 times deltaTime.
            transform.localScale *= (1 + 3 * Time.deltaTime);
            float s = transform.localScale.y;
            // Alpha is 0.8 divided by the current y scale, so it fades as the orb grows: at scale
            // 4 the alpha is 0.2.
            Color c = new Color(1, 1, 1, 0.8f / s);
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                foreach (Material m in r.materials)
                {
                    // Any exception from setting the tint is printed, and the loop moves on to the
                    // remaining materials.
                    try
                    {
                        m.SetColor("_Tint", c);
                    }
                    catch (System.Exception e)
                    {
                        print(e);
                    }
                }
            }
            // Once the y scale passes 10, the orb is destroyed.
            if (s > 10)
            {
                Destroy(gameObject);
                return;
            }
        }
        else
        {
            transform.position = new Vector3(transform.position.x, newY, transform.position.z);
        }
    }
}
