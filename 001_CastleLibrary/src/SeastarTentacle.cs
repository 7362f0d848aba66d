/*
 * One tentacle of the Seastar puzzle. Whacking an uncurled tentacle curls it and toggles each
 * tentacle in nakama, which can uncurl ones that were already curled; it then asks the Seastar to
 * check. Curled tentacles refuse whacks. Curling also schedules a delayed suction sound.
 */
using UnityEngine;

public class SeastarTentacle : Whackable
{
    public Seastar seastar;
    public SeastarTentacle[] nakama;
    private bool curled = false;

    public Animator animator;

    private Timer suctionSFXTimer = new Timer(6);

    public void OnEnable()
    {
        SetAnimation();
    }

    public void Update()
    {
        suctionSFXTimer.Update();
        if(suctionSFXTimer.JustDeactivated())
        {
            GetComponent<AudioSource>().Play();
        }
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        if (!curled)
        {
            Curl();

            foreach (SeastarTentacle t in nakama)
            {
                t.Curl();
            }

            seastar.Check();
            return true;
        }
        return false;
    }

    public void Curl()
    {
        // Curl toggles rather than sets, so a curled partner straightens when a neighbour is
        // whacked.
        curled = !curled;
        SetAnimation();

        // The integer Random.Range excludes its upper bound of 9, so the delay is 4 to 8.
        if (curled)
        {
            //suction sound
            suctionSFXTimer.Reset(Random.Range(4, 9));
        }
    }

    public void Success()
    {
        animator.Play("GoUp");
        GetComponent<AudioSource>().Play();
    }

    private void SetAnimation()
    {
        animator.Play(curled ? "GoUp" : "GoDown");
    }

    public bool IsCurled()
    {
        return curled;
    }
}
