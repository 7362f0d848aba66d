/*
 * Projectile that moves through its CharacterController in a fixed direction. SetCourse aims it at
 * the player, with a lead based on the player's velocity. A whack reflects it toward the FakeSage,
 * and contacts or timeouts break it. A delayed break greys the egg, makes it ignore further hits,
 * and breaks it when breakTimer ends.
 */
using UnityEngine;
public class MimicEgg : Whackable
{
    public float speed = 64;
    public float startForce = 512 + 128;
    public Vector3 targetPlayerPositionMod = new Vector3(0, 0, 0);
    public GameObject breakPrefab;
    public GameObject villain;
    private bool reflected;
    /// <summary>
    /// This is the delay between greying and breaking, and Break does nothing while it runs.
    /// </summary>
    private Timer breakTimer = new Timer(5);
    /// <summary>
    /// Restarted by SetCourse; when it runs out, the egg starts its delayed break.
    /// </summary>
    private Timer lifeTimer = new Timer(180);
    private bool breakTimerActivated;
    private Vector3 targetDirection;
    public float yMod = 0.25f;
    CharacterController cc;
    public float radiusCheck = 1;

    new void Start()
    {
        // Update moves the egg through this controller.
        cc  = GetComponent<CharacterController>();
    }
    /// <summary>
    /// Aims at the player's position plus targetPlayerPositionMod plus a lead. The lead is the
    /// player's velocity with y scaled by yMod, then the whole vector scaled by velocityTracking.
    /// With velocity (4,8,0), yMod 0.25 and tracking 2, the lead is (8,4,0). Until this is called,
    /// targetDirection is zero and the egg does not move.
    /// </summary>
    public void SetCourse(float velocityTracking)
    {
        Vector3 playerVel = GlobalHub.Instance.player.GetVelocity();
        playerVel.y *= yMod;
        playerVel *= velocityTracking;
        print(playerVel);
        Vector3 playerPosition = GlobalHub.Instance.player.gameObject.transform.position + targetPlayerPositionMod + playerVel;
        targetDirection = playerPosition - transform.position;
        targetDirection = targetDirection.normalized;
        lifeTimer.Reset();
    }
    void Update()
    {
        // The move happens before the timers update, so any break this update comes after the
        // move.
        cc.Move(targetDirection * speed * Time.deltaTime);
        
        breakTimer.Update();
        lifeTimer.Update();
        // Fires only on the update when breakTimer ends, and only if a delayed break started it.
        if (breakTimer.JustDeactivated() && breakTimerActivated)
        {
            Break();
        }
        if (lifeTimer.JustDeactivated())
        {
            DelayedBreak();
        }
        // Besides OnControllerColliderHit, every collider within radiusCheck other than the egg's
        // own is handled each update. A greyed egg skips this check.
        if (!breakTimerActivated)
        {
            foreach (Collider c in Physics.OverlapSphere(transform.position, radiusCheck))
            {
                if (c.gameObject != gameObject)
                {
                    HandleCollision(c.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Retargets toward the first FakeSage found and triples the speed, so each further whack
    /// triples it again. It then returns true.
    /// </summary>
    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        Debug.Log("Source of whack for villain projectile: ", source);
        Vector3 villainPosition = FindObjectOfType<FakeSage>().transform.position;
        targetDirection = villainPosition - transform.position;
        targetDirection = targetDirection.normalized;
        speed *= 3;
        reflected = true;
        return true;
    }
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        HandleCollision(hit.gameObject);
    }
    private void HandleCollision(GameObject collision)
    {
        // These components are looked up on the hit object itself, except Player, which is
        // searched up through its parents.
        FakeSage sage = collision.GetComponent<FakeSage>();
        MimicEgg me = collision.GetComponent<MimicEgg>();
        Player player = collision.GetComponentInParent<Player>();
        Whackable whackable = collision.GetComponent<Whackable>();
        // Only a reflected egg hurts the sage, and only an unreflected egg breaks at once on the
        // player. Anything else greys it and breaks it after a delay, and a greyed egg hits nothing.
        if (breakTimerActivated)
            return;
        if (sage != null && reflected)
        {
            sage.Hit("Hit");
            Break();
        }
        else if (player != null && !reflected)
        {
            Break();
        }
        else
        {
            DelayedBreak();
        }
    }
    /// <summary>
    /// On a physics collision, a Whackable that is hit gets a THROW whack from this egg, and the
    /// egg starts its delayed break.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        Whackable whackable = collision.gameObject.GetComponent<Whackable>();
        if (whackable != null)
        {
            whackable.Whack(WhackType.THROW, gameObject);
            DelayedBreak();
        }
    }
    /// <summary>
    /// Starts only if breakTimer is not already running, so repeated calls do not extend the delay.
    /// </summary>
    private void DelayedBreak()
    {
        if (!breakTimer.Active())
        {
            breakTimer.Reset();
            breakTimerActivated = true;
            GetComponent<Tint>().screen = Color.grey;
            GetComponent<Tint>().Apply();
        }
    }
    /// <summary>
    /// Does nothing while a delayed break is pending, so a greyed egg breaks only through Update.
    /// </summary>
    private void Break()
    {
        if (breakTimer.Active())
        {
            return;
        }
        // Spawned under the egg and then unparented, so it survives the egg's destruction.
        GameObject breakObject = Instantiate(breakPrefab, transform);
        breakObject.transform.SetParent(null);
        Destroy(gameObject);
    }
}
