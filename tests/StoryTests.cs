using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Damage and death, collectibles, feeding fellas, healing boils and talking to NPCs, played in the
/// game scene with the objects a level would hold placed by the test.
/// </summary>
public class StoryTests
{
    // A trigger box standing on the floor at an offset from the player, with the components asked
    // for.
    static BoxCollider Zone(string name, Player player, Vector3 offset, Vector3 size, params Type[] components)
    {
        BoxCollider box = Engine.Box(name, player, offset, size, true, components).GetComponent<BoxCollider>();
        box.center = new Vector3(0, size.y / 2, 0);
        return box;
    }

    [Fact]
    public void FallDeathRespawnsAtTheCheckpointAndHurtKnocksBack()
    {
        Player player = Engine.StartEmptySave();
        GlobalHub hub = GlobalHub.Instance;

        // A checkpoint a step ahead, a pit further on.
        BoxCollider cp = Zone("Checkpoint", player, new Vector3(0, 0, 1.5f), new Vector3(4, 1, 0.5f), typeof(Checkpoint));
        Zone("Pit", player, new Vector3(0, 0, 5), new Vector3(4, 1, 1), typeof(Kill));

        Engine.Frames("x90 Move=0,1");
        Assert.Contains("Set cutscene to: DeathFall", Debug.lines);
        Assert.True(hub.WarpActive());

        // While dying, a second death is refused.
        player.Die(Kill.KillType.WOUND);
        hub.StartDeath(Kill.KillType.WOUND);
        Assert.Contains("Tried to trigger death cutscene while dead", Debug.lines);
        Assert.DoesNotContain("Set cutscene to: DeathWound", Debug.lines);

        // The fade ends at the checkpoint.
        Engine.Frames("x130");
        Assert.False(hub.WarpActive());
        Assert.Equal(cp.transform.position, player.transform.position);

        // A hurt box just behind: hurt pose, then (after the hitlag) knocked forward.
        Engine.Frames("x60");
        Zone("Spikes", player, new Vector3(0, 0, -0.5f), new Vector3(1, 1, 0.6f), typeof(Hurt));
        Vector3 before = player.transform.position;
        Engine.Frames("", "", "");
        Assert.Equal("HurtPose", Engine.Anim(player).CurrentState);
        Assert.Contains(player.hurtSFX.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
        Engine.Frames("x60");
        Assert.True(player.transform.position.z - before.z > 0.5f, "moved " + (player.transform.position - before));

        // Up again and carrying an item during a dialog, a death is refused as without one: the
        // item stays held.
        Engine.Frames("x60");
        GameObject pot = SceneParts.Object("Pot", hub.GetArea().transform, typeof(Rigidbody), typeof(SphereCollider), typeof(Carryable));
        pot.GetComponent<SphereCollider>().radius = 0.2f;
        pot.transform.position = player.transform.position + new Vector3(0, 0.2f, 0) + player.GetModel().transform.forward * 0.6f;
        Engine.Frames("Interact", "x10");
        Assert.True(player.IsCarrying());
        UIController.Instance.StartDialogPlainText(SceneParts.Text("WAIT"));
        Engine.Frames("x5");
        player.Die(Kill.KillType.WOUND);
        Assert.True(player.IsCarrying());
        Assert.DoesNotContain("Set cutscene to: DeathWound", Debug.lines);
        Engine.NoExceptions();
    }

    [Fact]
    public void FirstNoteShowsItsMessageAndAFellaQueuesItsUnlock()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        Player player = Engine.StartGame(1);
        GlobalHub hub = GlobalHub.Instance;
        Save save = hub.GetSave();
        // Four fellas already found: the next one reaches Sage.HOVER_REQ.
        save.AddCollectible(Collectible.CollectibleType.FELLA, Sage.HOVER_REQ - 1);

        // A note a step ahead, a fella further on with its model and got-item message.
        BoxCollider note = Zone("Note", player, new Vector3(0, 0, 1.5f), new Vector3(1, 1, 0.5f), typeof(TwoStateExists), typeof(Collectible));
        note.GetComponent<Collectible>().type = Collectible.CollectibleType.NOTE;
        note.GetComponent<TwoStateExists>().flag = "NOTE_TEST";
        GameObject fellaObj = Zone("Fella", player, new Vector3(0, 0, 4), new Vector3(1, 1, 0.5f), typeof(TwoStateExists)).gameObject;
        fellaObj.SetActive(false);
        Fella fella = fellaObj.AddComponent<Fella>();
        fella.type = Collectible.CollectibleType.FELLA;
        fella.texture = new Texture();
        fella.GetComponent<TwoStateExists>().flag = "FELLA_TEST";
        fella.model = SceneParts.Object("Model", fella.transform, typeof(SkinnedMeshRenderer));
        fella.model.GetComponent<SkinnedMeshRenderer>().sharedMaterial = new Material();
        fella.cutscene = Engine.Message("GotFella", fella.transform);
        fella.crySFX = SceneParts.Add<AudioGroup>("Cry", fella.transform);
        SceneParts.Sound("Cry1", fella.crySFX.transform);
        SceneParts.Sound("Cry2", fella.crySFX.transform);
        fellaObj.SetActive(true);

        // The first note: counter 1 and the first-note message.
        Engine.Frames("x30 Move=0,1");
        Assert.False(note);
        Assert.Equal("1", UIController.Instance.collectibleCounter.text);
        Assert.StartsWith("FirstNoteMessage", hub.GetCutscene().name);
        Assert.True(save.GetFlag("FIRST_NOTE").On());
        Assert.True(save.GetFlag("NOTE_TEST").On());
        Engine.Frames("x30", "Interact", "x10");
        Assert.False(hub.CutsceneActive());

        // The fella: total and world count, its message, the save written, the hover unlock next.
        Engine.Frames("x40 Move=0,1");
        Assert.False(fellaObj);
        Assert.Same(fella.cutscene, hub.GetCutscene());
        Assert.Equal(Sage.HOVER_REQ, save.GetCollectible(Collectible.CollectibleType.FELLA));
        Assert.Equal(Sage.HOVER_REQ, save.GetCollectiblePerWorld(Collectible.CollectibleType.FELLA, hub.GetWorld()));
        Assert.Equal("5", UIController.Instance.collectibleCounter.text);
        Save read = new GameObject("Read", typeof(Save)).GetComponent<Save>();
        Assert.True(SaveHandler.LoadFile(read, 1));
        Assert.Equal(Sage.HOVER_REQ, read.GetCollectible(Collectible.CollectibleType.FELLA));
        Engine.Frames("x30", "Interact", "x10");
        Assert.Same(hub.unlockHoverCutscene, hub.GetCutscene());
        Engine.Frames("x30", "Interact", "x10");
        Assert.False(hub.CutsceneActive());
        Assert.True(hub.HasSkill("HOVER"));

        // Walking into a cutscene that hands over one more fella, with no model to show: counted
        // and saved.
        CutsceneTrigger gift = Engine.Box<CutsceneTrigger>("Gift", player, new Vector3(0, 1, 1.5f), new Vector3(4, 2, 0.5f), true);
        gift.cutscenesRandom = new List<Cutscene>();
        gift.cutscene = Engine.MakeCutscene("GiveFella", null, t => SceneParts.Add<CutsceneCollectibleEvent>("Give", t).type = Collectible.CollectibleType.FELLA);
        Engine.Frames("x30 Move=0,1", "x10");
        Assert.Contains("Set cutscene to: GiveFella", Debug.lines);
        Assert.False(hub.CutsceneActive());
        Assert.Equal(Sage.HOVER_REQ + 1, save.GetCollectible(Collectible.CollectibleType.FELLA));
        Assert.True(SaveHandler.LoadFile(read, 1));
        Assert.Equal(Sage.HOVER_REQ + 1, read.GetCollectible(Collectible.CollectibleType.FELLA));
        Engine.NoExceptions();
    }

    [Fact]
    public void AHungryFellaIsFedThreeTimesFromTheNotes()
    {
        Player player = Engine.StartEmptySave();
        GlobalHub hub = GlobalHub.Instance;
        Save save = hub.GetSave();
        Transform prefabs = SceneParts.PrefabHolder();

        // A hungry fella just ahead, its cutscenes, the feed cutscene a prefab copied per feed.
        GameObject go = SceneParts.Object("FellaHatched", hub.GetArea().transform, typeof(CharacterController));
        go.SetActive(false);
        go.transform.position = player.transform.position + new Vector3(0, 0, 0.8f);
        go.GetComponent<CharacterController>().center = new Vector3(0, 0.5f, 0);
        go.GetComponent<CharacterController>().height = 1;
        go.GetComponent<CharacterController>().radius = 0.3f;
        FellaHatched fh = go.AddComponent<FellaHatched>();
        fh.flag = "FELLA_TEST";
        fh.gratitudeFlag = "GRATITUDE_TEST";
        fh.index = 3;
        fh.model = SceneParts.Object("Model", go.transform, typeof(Animator));
        fh.body = SceneParts.Add<SkinnedMeshRenderer>("Body", fh.model.transform);
        fh.mouth = SceneParts.Add<SkinnedMeshRenderer>("Mouth", fh.model.transform);
        fh.body.sharedMaterial = new Material();
        fh.mouth.sharedMaterial = new Material();
        fh.texNormal = new Texture { name = "Awake" };
        fh.texSleep = new Texture { name = "Asleep" };
        // Once fed it wakes from sleep at its first state change, to the first of its choices,
        // and a sitting fella stays put.
        fh.chanceTransitionSleep = 1;
        fh.chanceTransition = 0;
        fh.dictChanceOfTransitionTo = new[]
        {
            new FellaHatched.ChanceOfTransition { behaviour = FellaHatched.FellaBehaviour.SIT, chance = 1 },
            new FellaHatched.ChanceOfTransition { behaviour = FellaHatched.FellaBehaviour.SLEEP, chance = 1 },
        };
        fh.noteCloud = SceneParts.Object("NoteCloud", go.transform);
        fh.listSFX = new List<AudioSource>();
        fh.noMoreNotesCutscene = Engine.Message("NoMoreNotes", null);
        fh.feedCutscene = Engine.MakeCutscene("Feed", prefabs, t => SceneParts.Object("Event", t, typeof(CutsceneFeedEvent)));
        fh.feedCutscene.destroyOnFinish = true;
        CutsceneFeedEvent feed = fh.feedCutscene.GetComponentInChildren<CutsceneFeedEvent>(true);
        feed.fh = fh;
        feed.fedCutscene = Engine.Message("Fed", null);
        go.SetActive(true);
        Engine.Frames("x5");
        Assert.Equal("Whine", fh.model.GetComponent<Animator>().CurrentState);

        // No notes: refused.
        Engine.Frames("Interact", "");
        Assert.Same(fh.noMoreNotesCutscene, hub.GetCutscene());
        Engine.Frames("x30", "Interact", "x10");
        Assert.False(hub.CutsceneActive());

        // Thirty notes, three feeds of ten: fed after the third.
        save.AddCollectible(Collectible.CollectibleType.NOTE, 30);
        for (int i = 0; i < 3; i++)
        {
            Engine.Frames("Interact", "x15");
        }
        Assert.Same(feed.fedCutscene, hub.GetCutscene());
        Engine.Frames("x30", "Interact", "x10");
        Assert.False(hub.CutsceneActive());
        Assert.Equal(0, save.GetCollectible(Collectible.CollectibleType.NOTE));
        Assert.Equal(30, save.GetFellaNotes(3));
        Assert.Equal(1, save.GetCollectible(Collectible.CollectibleType.GRATITUDE));
        Assert.True(save.GetFlag("FELLA_TEST" + FellaHatched.fed).On());
        Assert.True(save.GetFlag("GRATITUDE_TEST").On());
        Assert.Equal("FallAsleep", fh.model.GetComponent<Animator>().CurrentState);
        Assert.False(fh.noteCloud.activeSelf);

        // Its state time runs out (240 ticks from its first frame): it sits, the first choice, and
        // the later one does not override it.
        Engine.Frames("x120");
        Assert.Same(fh.texNormal, fh.body.material.mainTexture);
        Assert.Equal("A_Sit", fh.model.GetComponent<Animator>().CurrentState);
        Engine.NoExceptions();
    }

    [Fact]
    public void APotionHealsTheLastBoilOfALevelLoadedWithTheOtherHealed()
    {
        Player player = Engine.StartWithSave(s => s.SetFlag("BOIL_0", true));
        GlobalHub hub = GlobalHub.Instance;

        // Two boils ahead and their listener, built asleep and woken as an area loads; the first
        // is healed in the save.
        GameObject level = SceneParts.Object("Boils", hub.GetArea().transform);
        level.SetActive(false);
        MonsterBoilListener listener = SceneParts.Add<MonsterBoilListener>("Listener", level.transform);
        listener.totalBoils = 2;
        listener.removeFirstBoilCutscene = Engine.Message("FirstBoil", null);
        Cutscene allHealed = listener.removeAllBoilsCutscene = Engine.Message("AllBoils", null);
        MonsterBoil[] boils = new MonsterBoil[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject go = SceneParts.Object("Boil", level.transform, typeof(Hurt), typeof(BounceTrigger), typeof(SphereCollider), typeof(SphereCollider));
            go.transform.position = player.transform.position + new Vector3(4 * i - 2, 0.5f, 4);
            go.GetComponents<SphereCollider>()[1].isTrigger = true;
            go.GetComponent<BounceTrigger>().enabled = false;
            SceneParts.Add<Animator>("Model", go.transform);
            SceneParts.Add<ParticleSystem>("Sparkle", go.transform);
            boils[i] = go.AddComponent<MonsterBoil>();
            boils[i].listener = listener;
            boils[i].flag = "BOIL_" + i;
            boils[i].splortSFX = SceneParts.Sound("Splort", go.transform);
            boils[i].breakSFX = SceneParts.Sound("Heal", go.transform).gameObject.AddComponent<AudioSolo>();
        }
        level.SetActive(true);
        Engine.Frames("x5");
        Assert.Equal("IdleHealed", boils[0].GetComponentInChildren<Animator>().CurrentState);

        // A potion splashes on the other: it heals, and the all-boils cutscene plays.
        GameObject potion = SceneParts.Object("Potion", hub.GetArea().transform, typeof(Rigidbody), typeof(SphereCollider), typeof(PotionHitbox));
        potion.transform.position = boils[1].transform.position;
        potion.GetComponent<Rigidbody>().isKinematic = true;
        Engine.Frames("x10");
        Assert.Equal("Heal", boils[1].GetComponentInChildren<Animator>().CurrentState);
        Assert.True(boils[1].GetComponent<BounceTrigger>().enabled);
        Assert.Same(allHealed, hub.GetCutscene());
        Engine.NoExceptions();
    }

    [Fact]
    public void NpcTalksTwiceTakesAWhackAndAKeyOpensTheEarthDoor()
    {
        Player player = Engine.StartWithSave(s => { s.SetFlag("SKILL_ATTACK", true); s.SetFlag("ITEM_MIMIC_KEY1", true); });
        GlobalHub hub = GlobalHub.Instance;
        Save save = hub.GetSave();
        Vector3 ahead = player.transform.position + new Vector3(0, 0, 0.8f);

        // An NPC just ahead.
        GameObject npcObj = SceneParts.Object("Npc", hub.GetArea().transform, typeof(BoxCollider), typeof(NPCGeneric));
        npcObj.transform.position = ahead;
        npcObj.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        npcObj.GetComponent<BoxCollider>().size = new Vector3(1, 2, 0.4f);
        NPCGeneric npc = npcObj.GetComponent<NPCGeneric>();
        Animator anim = SceneParts.Add<Animator>("Model", npcObj.transform);
        npc.dialog1 = Engine.Message("Hello", null);
        npc.dialog2 = Engine.Message("HelloAgain", null);
        npc.flagSpoken = "SPOKE_TEST";
        npc.anim1 = "Idle";
        npc.anim2 = "IdleHappy";

        // First talk: dialog1, flag set; second: dialog2.
        Engine.Frames("Interact", "");
        Assert.Same(npc.dialog1, hub.GetCutscene());
        Assert.True(save.GetFlag("SPOKE_TEST").On());
        Engine.Frames("x30", "Interact", "x10", "Interact", "");
        Assert.Same(npc.dialog2, hub.GetCutscene());
        Engine.Frames("x30", "Interact", "x10");
        Assert.False(hub.CutsceneActive());

        // A whack (its hitbox opens on the attack's tenth frame): hit, then back to the idle for
        // the spoken flag.
        Engine.Frames("Action", "x12");
        Assert.Equal("Hit", anim.CurrentState);
        Engine.Frames("x120");
        Assert.Equal("IdleHappy", anim.CurrentState);

        // An earth door in its place: the key opens it once, then it is only inspected.
        npcObj.SetActive(false);
        GameObject doorObj = SceneParts.Object("EarthDoor", hub.GetArea().transform, typeof(BoxCollider), typeof(EarthDoor));
        doorObj.transform.position = ahead;
        doorObj.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        doorObj.GetComponent<BoxCollider>().size = new Vector3(2, 2, 0.4f);
        EarthDoor door = doorObj.GetComponent<EarthDoor>();
        door.openCutscene = Engine.Message("DoorOpen", null);
        door.inspectCutscene = Engine.Message("DoorInspect", null);
        Engine.Frames("x5", "Interact", "");
        Assert.Same(door.openCutscene, hub.GetCutscene());
        Assert.False(save.GetFlag("ITEM_MIMIC_KEY1").On());
        Engine.Frames("x30", "Interact", "x10", "Interact", "");
        Assert.Same(door.inspectCutscene, hub.GetCutscene());
        Engine.NoExceptions();
    }
}
