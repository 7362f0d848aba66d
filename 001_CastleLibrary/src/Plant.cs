/*
 * A plant that lives for a 900-count timer unless permanent; it plays its grow sound on start and
 * is destroyed when the timer ends.
 */
using UnityEngine;

public class Plant : MonoBehaviour
{
    private Timer life = new Timer(900f);
    public AudioSolo grow;
    public AudioSolo shrink;
    public bool permanent;

    private Vector3 realScale;

    // Start is called before the first frame update
    void Start()
    {
        realScale = transform.localScale;
        if (permanent)
        {
            life.End();
        } else
        {
            life.Reset();
            grow.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, realScale, 2.0f * Time.deltaTime);

        life.Update();
        // In the last 60 counts (counter above 840) it shrinks, plays Die, drops its collider and
        // releases any climbing player, and this repeats on each frame of that window.
        if (life.GetCounter() > life.GetMax() - 60f && !permanent)
        {
            shrink.Play();
            GetComponentInChildren<Animator>().Play("Die");
            GetComponent<CapsuleCollider>().enabled = false;
            GlobalHub.Instance.player.EndClimb(gameObject);
        }
        if (!life.Active() && !permanent)
        {
            Destroy(gameObject);
        }
    }
}
