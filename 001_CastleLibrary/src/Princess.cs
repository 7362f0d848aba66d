/*
 * Chooses which cutscene the frozen princess NPC plays from save flags, and records the items
 * handed over. Interact checks, in order, the thawed flag, any carried item, any earlier delivery,
 * and whether she has spoken before. A delivery moves the item's flag from ITEM_PRINCESS_n to
 * ITEM_PRINCESS_n_GIVEN and queues the thaw cutscene after the third. PALACE_MELTED_ICE, which
 * this class never sets, drives the thawed dialogue and the Idle or Frozen animations.
 */
using UnityEngine;

public class Princess : NPC
{
    private const string ITEM = "ITEM_PRINCESS";
    private const string ALL_ITEMS_GIVEN = "PALACE_MELTED_ICE";

    public Cutscene speakFrozen;
    public Cutscene speakFrozenRepeat;
    public Cutscene speakFrozenIncomplete;

    public Cutscene speakGiveItem1;
    public Cutscene speakGiveItem2;
    public Cutscene speakGiveItem3;

    public Cutscene speakThaw;

    public Cutscene speakThawed;
    public Cutscene speakPostgame;

    public override void Interact()
    {
        Save save = GlobalHub.Instance.GetSave();

        bool hasAllItems = save.GetFlag(ALL_ITEMS_GIVEN).On();

        bool hasItem1 = save.GetFlag("ITEM_PRINCESS_1").On();
        bool hasItem2 = save.GetFlag("ITEM_PRINCESS_2").On();
        bool hasItem3 = save.GetFlag("ITEM_PRINCESS_3").On();

        bool hadItem1 = save.GetFlag("ITEM_PRINCESS_1_GIVEN").On();
        bool hadItem2 = save.GetFlag("ITEM_PRINCESS_2_GIVEN").On();
        bool hadItem3 = save.GetFlag("ITEM_PRINCESS_3_GIVEN").On();

        if(hasAllItems)
        {
            if(GlobalHub.Instance.save.GetFlag(FLAG_FINISHED).on)
            {
                GlobalHub.Instance.SetCutscene(speakPostgame);
            }
            else
            {
                GlobalHub.Instance.SetCutscene(speakThawed);
            }
            return;
        }

        // Only one item is handed over per talk; a player carrying several gives item 1 first,
        // then 2, then 3 on later talks.
        if(hasItem1)
        {
            SetItemCutscene(1, speakGiveItem1);
            return;
        }
        if (hasItem2)
        {
            SetItemCutscene(2, speakGiveItem2);
            return;
        }
        if (hasItem3)
        {
            SetItemCutscene(3, speakGiveItem3);
            return;
        }

        // Reached only when hasAllItems is false and no item is carried, so any earlier delivery
        // selects the incomplete line.
        if(hadItem1 || hadItem2 || hadItem3 && !hasAllItems)
        {
            GlobalHub.Instance.SetCutscene(speakFrozenIncomplete);
            return;
        }

        // PRINCESS_SPEAK_FROZEN is read here but never set in this class.
        bool spoken = save.GetFlag("PRINCESS_SPEAK_FROZEN").on;

        GlobalHub.Instance.SetCutscene(spoken ? speakFrozenRepeat : speakFrozen);
    }

    private void SetItemCutscene(int n, Cutscene cs)
    {
        Save save = GlobalHub.Instance.GetSave();

        // Clearing the carried flag stops the same item from being delivered again on the next
        // talk.
        save.SetFlag("ITEM_PRINCESS_" + n + "_GIVEN", true);
        save.SetFlag("ITEM_PRINCESS_" + n, false);
        GlobalHub.Instance.SetCutscene(cs);

        // The thaw cutscene is queued behind the delivery cutscene only once all three _GIVEN
        // flags are on.
        if(CheckIfHasAllItems())
        {
            GlobalHub.Instance.QueueCutscene(speakThaw);
        }
    }

    private bool CheckIfHasAllItems()
    {
        return (FlagIsOn("ITEM_PRINCESS_1_GIVEN") && FlagIsOn("ITEM_PRINCESS_2_GIVEN") && FlagIsOn("ITEM_PRINCESS_3_GIVEN"));
    }

    private bool FlagIsOn(string flagToCheck)
    {
        return GlobalHub.Instance.GetSave().GetFlag(flagToCheck).On();
    }

    public override void SetDefaultAnimation()
    {
        if (GlobalHub.Instance.GetSave().GetFlag(ALL_ITEMS_GIVEN).On())
        {
            GetComponentInChildren<Animator>().Play("Idle");
        }
        else
        {
            GetComponentInChildren<Animator>().Play("Frozen");
        }
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        // hit is inherited from the base class, and while it is true the whack is refused. The
        // reaction animation follows the same thawed flag as SetDefaultAnimation.
        if (hit)
        {
            return false;
        }

        if (GlobalHub.Instance.GetSave().GetFlag(ALL_ITEMS_GIVEN).On())
        {
            GetComponentInChildren<Animator>().Play("Hit");
        }
        else
        {
            GetComponentInChildren<Animator>().Play("FrozenHit");
        }

        return true;
    }
}
