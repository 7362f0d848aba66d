/*
 * Boil that a potion heals and a whack cannot. Break runs when a PotionHitbox touches it, or on
 * enable if its save flag is on. Break tells the listener, removes the Hurt, enables the bounce
 * trigger, disables solid colliders and shrinks trigger ones. Until it is healed, it plays its
 * sound each time playSoundTimer runs out.
 */
using UnityEngine;

public class MonsterBoil : Breakable
{
    private bool healed;
    public MonsterBoilListener listener;
    private Timer playSoundTimer;
    public int offset;
    public AudioSource splortSFX;
    public string flag;
    public new void Start()
    {
        base.Start();
        playSoundTimer = new Timer(120);
        // Starting the counter at offset keeps several boils from playing in step.
        playSoundTimer.SetCounter(offset);
    }
    public void OnEnable()
    {
        if (healed)
        {
            // Re-enabling a boil that is already healed only restores the healed idle animation.
            GetComponentInChildren<Animator>().Play("IdleHealed");
        }
        else
        {
            // Because healed is set before Break, a boil saved as healed skips the heal effects
            // and only plays IdleHealed.
            healed = GlobalHub.Instance.GetSave().GetFlag(flag).On();
            if (healed)
            {
                Break();
            }
        }
    }
    public void Update()
    {
        playSoundTimer.Update();
        if (!playSoundTimer.Active() && !healed)
        {
            playSoundTimer.Reset();
            splortSFX.Play();
        }
    }
    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        // Returning false means whacks have no effect.
        return false;
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<PotionHitbox>() != null && !healed)
        {
            Break();
        }
    }
    protected override void Break()
    {
        print("Break boil");
        // Also runs when a boil is restored from the save, so the listener's count drops for those
        // boils too.
        listener.RemoveBoil();
        Destroy(GetComponent<Hurt>());
        GetComponent<BounceTrigger>().enabled = true;
        SphereCollider[] scs = GetComponents<SphereCollider>();
        foreach (SphereCollider sc in scs)
        {
            if (!sc.isTrigger)
            {
                sc.enabled = false;
            }
            else
            {
                // A trigger radius is cut to a third, so 1.5 becomes 0.5.
                sc.radius /= 3;
            }
        }
        if (!healed)
        {
            StockSFX.Instance.jingleGoodShort.Play();
            breakSFX.Play();
            GetComponentInChildren<Animator>().Play("Heal");
            GetComponentInChildren<ParticleSystem>().Play();
        }
        else
        {
            GetComponentInChildren<Animator>().Play("IdleHealed");
        }
        healed = true;
    }
}
