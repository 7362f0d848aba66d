using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game classes written for this port, each through the job that uses it: a sign's text, a
/// hang glider, a shooting star's ice, a platform on a path, candles spinning their holder, the
/// all-fellas message with the sage reminder, and an NPC turning to the player in a cutscene.
/// </summary>
public class GameClassJobTests
{
    static int Live(string name)
    {
        return Object.FindObjectsOfType<GameObject>().Count(g => g.name == name);
    }

    // An object under the parent that grows back from nothing, at the scale given.
    static GrowFromNothingActivation Grow(string name, Transform parent, float scale)
    {
        GrowFromNothingActivation grow = SceneParts.Add<GrowFromNothingActivation>(name, parent);
        grow.transform.localScale = Vector3.one * scale;
        grow.flag = "STAR_" + name.ToUpperInvariant();
        return grow;
    }

    // Presses Action and waits up to 30 frames for the check to turn true.
    static bool WhackUntil(System.Func<bool> done)
    {
        Engine.Frames("Action");
        for (int i = 0; i < 30; i++)
        {
            if (done())
            {
                return true;
            }
            Engine.Frames("");
        }
        return false;
    }

    [Fact]
    public void ASignShowsItsTextThenTheOtherOnceItsFlagIsOn()
    {
        Player player = Engine.StartEmptySave();
        InteractTextCheckFlag sign = Engine.Box<InteractTextCheckFlag>("Sign", player, new Vector3(0, 1, 0.8f), new Vector3(1, 2, 0.4f), false);
        sign.text = SceneParts.Text("SIGN_PLAIN");
        sign.text2 = SceneParts.Text("SIGN_FLAGGED");
        sign.flag = "SIGN_FLAG";

        // Flag off: the default text; a press closes it.
        Engine.Frames("Interact", "");
        Assert.Contains("Starting dialog: SIGN_PLAIN", Debug.lines);
        Engine.Frames("x30", "Interact", "x10");
        Assert.False(GlobalHub.Instance.CutsceneActive());

        // Flag on: the other text.
        GlobalHub.Instance.GetSave().SetFlag("SIGN_FLAG", true);
        Engine.Frames("Interact", "");
        Assert.Contains("Starting dialog: SIGN_FLAGGED", Debug.lines);
        Assert.True(GlobalHub.Instance.CutsceneActive());
        Engine.NoExceptions();
    }

    [Fact]
    public void CarryingAHangGliderGlidesInsteadOfHovering()
    {
        Player player = Engine.StartWithSave(s => s.SetFlag("SKILL_HOVER", true));
        GameObject go = Engine.Pickup("Glider", player, new Vector3(0, 0.2f, 0.6f));
        go.AddComponent<HangGlider>();

        // Pick it up.
        Engine.Frames("x2", "Interact", "x10");
        Assert.True(player.IsCarryingParaglider());

        // Jump, then Jump again at the peak: a glide.
        Engine.Frames("x3 Jump");
        for (int i = 0; i < 60 && player.GetVelocity().y > 0; i++)
        {
            Engine.Frames("");
        }
        Engine.Frames("x30 Jump");
        Assert.True(player.IsFlying());
        Assert.Equal("HangGlide", Engine.Anim(player).CurrentState);
        Assert.True(player.transform.position.y > 0.2f, "at " + player.transform.position.y);
        Engine.NoExceptions();
    }

    [Fact]
    public void WhackingAShootingStarGrowsItsIceOnce()
    {
        Player player = Engine.StartWithSave(s => s.SetFlag("SKILL_ATTACK", true));
        Transform area = GlobalHub.Instance.GetArea().transform;

        // The star spins in its holder just ahead; its ice and fellas wait shrunk to nothing.
        Rotate holder = SceneParts.Add<Rotate>("Holder", area);
        holder.transform.position = player.transform.position + new Vector3(0, 0.5f, 1);
        holder.speed = 90;
        GameObject starObj = SceneParts.Object("Star", holder.transform);
        starObj.transform.localPosition = Vector3.zero;
        starObj.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.5f);
        ShootingStar star = starObj.AddComponent<ShootingStar>();
        star.holder = holder;
        star.fireParticles = SceneParts.Object("Fire", star.transform);
        star.iceParticles = SceneParts.Object("IceFX", star.transform);
        star.iceParticles.SetActive(false);
        star.hurtObject = SceneParts.Object("Hurt", star.transform);
        star.crackleSFX = SceneParts.Object("Crackle", star.transform);
        star.smoofFX = SceneParts.Object("Smoof", SceneParts.PrefabHolder(), typeof(ParticleSystem));
        star.act1 = Grow("Ice", star.transform, 2);
        star.act2 = Grow("Fellas", star.transform, 1);
        GlobalHub.Instance.GetArea().Activate();
        Assert.Equal(Vector3.zero, star.act1.transform.localScale);
        Engine.Frames("x10");
        Assert.NotEqual(Quaternion.identity, holder.transform.rotation);

        // The whack: ice shown, fire and hurt gone, the spin halved; the ice grows from nothing.
        Assert.True(WhackUntil(() => star.iceParticles.activeSelf));
        Assert.False(star.fireParticles.activeSelf);
        Assert.False(star.hurtObject.activeSelf);
        Assert.Equal(45, holder.speed);
        Assert.True(star.act1.transform.localScale.x < 2, "scale " + star.act1.transform.localScale);
        Engine.Frames("x120");
        Assert.Equal(Vector3.one * 2, star.act1.transform.localScale);
        Assert.Equal(Vector3.one, star.act2.transform.localScale);
        Assert.Equal(1, Live("Smoof(Clone)"));

        // A second whack changes nothing.
        Engine.Frames("Action", "x120");
        Assert.Equal(45, holder.speed);
        Assert.Equal(Vector3.one * 2, star.act1.transform.localScale);
        Assert.Equal(1, Live("Smoof(Clone)"));
        Engine.NoExceptions();
    }

    [Fact]
    public void APlatformOnAPathCarriesThePlayerToTheNextNode()
    {
        Player player = Engine.StartEmptySave();
        Vector3 start = player.transform.position;

        // A path of two nodes 4 apart at speed 2, and a platform under the player on it.
        GameObject pathObj = SceneParts.Object("Path", GlobalHub.Instance.GetArea().transform);
        pathObj.SetActive(false);
        Path path = pathObj.AddComponent<Path>();
        for (int i = 0; i < 2; i++)
        {
            PathNode node = SceneParts.Add<PathNode>("Node" + i, pathObj.transform);
            node.transform.position = start + new Vector3(4 * i, 0, 0);
            node.speed = 2;
        }
        pathObj.SetActive(true);
        OnPath platform = Engine.Box<OnPath>("Platform", player, new Vector3(0, -0.48f, 0), new Vector3(2, 1, 2), false);
        platform.path = path;
        platform.Activate();
        Vector3 platformStart = platform.transform.position;

        // Halfway in time it is on its way, the player on it.
        Engine.Frames("x60");
        float moved = platform.transform.position.x - platformStart.x;
        Assert.True(moved > 1 && moved < 3, "moved " + moved);
        Assert.Equal(moved, player.transform.position.x - start.x, 1);

        // Past distance/speed (2 s) and its easing: at the next node, and stopped there.
        Engine.Frames("x90");
        Assert.Equal(platformStart.x + 4, platform.transform.position.x, 1);
        Assert.Equal(start.x + 4, player.transform.position.x, 1);
        Assert.False(platform.activated);
        Engine.NoExceptions();
    }

    [Fact]
    public void SnuffingCandlesSpinsTheirHolderThenSolvesThePuzzle()
    {
        Player player = Engine.StartWithSave(s => s.SetFlag("SKILL_ATTACK", true));

        // A holder with two candles one behind the other ahead; a candle goes when it breaks.
        CandleHolder holder = Engine.Box("Candles", player, new Vector3(0, 0.5f, 1.6f), Vector3.one * 0.1f, true, typeof(Rotate)).AddComponent<CandleHolder>();
        holder.successCutscene = Engine.MakeCutscene("CandlesDone", holder.transform.parent, t => Engine.FlagEvent(t, "CANDLES_SEEN"));
        Breakable[] candles = new Breakable[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject candle = SceneParts.Object("Candle" + i, holder.transform, typeof(Candle), typeof(TwoStateExists));
            candle.transform.localPosition = new Vector3(0, 0, 1.6f * i - 0.8f);
            candle.GetComponent<TwoStateExists>().flag = "CANDLE" + i;
            candle.AddComponent<BoxCollider>().size = new Vector3(0.4f, 1, 0.4f);
            candles[i] = candle.AddComponent<Breakable>();
            candles[i].friends = new Breakable[0];
        }
        Rotate rotate = holder.GetComponent<Rotate>();

        // Still while both burn; the first snuffed spins it at speedBoost.
        Engine.Frames("x10");
        Assert.Equal(0, rotate.speed);
        Assert.True(WhackUntil(() => !candles[0]));
        Engine.Frames("x30");
        Assert.Equal(holder.speedBoost, rotate.speed);
        Assert.NotEqual(Quaternion.identity, holder.transform.rotation);

        // Step up to the second (a longer walk climbs over it) and snuff it: flag, success
        // cutscene, holder gone.
        Engine.Frames("x25 Move=0,1", "x10");
        Assert.True(WhackUntil(() => !holder));
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("GALLERY_CANDLES_SNUFFED").On());
        Assert.Contains("Set cutscene to: CandlesDone", Debug.lines);
        Engine.NoExceptions();
    }

    [Fact]
    public void TheLastFellaOfAWorldQueuesItsMessageOnceAndTheSageReminderFollowsHover()
    {
        Player player = Engine.StartEmptySave();
        GlobalHub hub = GlobalHub.Instance;
        Save save = hub.GetSave();
        PauseMenu pause = (PauseMenu)MenuHandler.Instance.pauseMenu;

        // Enough fellas for hover, one short of this world's all, hover not yet learned.
        World world = hub.GetWorld();
        world.MAX_FELLAS = Sage.HOVER_REQ + 1;
        save.AddCollectible(Collectible.CollectibleType.FELLA, Sage.HOVER_REQ);
        Engine.Frames("Pause", "");
        Assert.True(pause.sageReminder.activeSelf);
        Engine.Frames("Pause", "");

        // The last fella ahead: its message, then the all-fellas one.
        BoxCollider fella = Engine.Box("Fella", player, new Vector3(0, 0.5f, 2), new Vector3(1, 1, 0.5f), true, typeof(TwoStateExists), typeof(Collectible)).GetComponent<BoxCollider>();
        Collectible c = fella.GetComponent<Collectible>();
        c.type = Collectible.CollectibleType.FELLA;
        fella.GetComponent<TwoStateExists>().flag = "FELLA_LAST";
        c.model = SceneParts.Object("Model", fella.transform);
        c.cutscene = Engine.Message("GotFella", fella.transform);
        Engine.Frames("x40 Move=0,1");
        Assert.False(fella);
        Assert.Same(c.cutscene, hub.GetCutscene());
        Engine.Frames("x30", "Interact", "x10");
        Assert.StartsWith("AllFellasMessage", hub.GetCutscene().name);
        Engine.Frames("x90", "Interact", "x10");
        Assert.False(hub.CutsceneActive());
        Assert.False(world.CheckAndSetAllFellasObtained());

        // Hover learned: no reminder.
        save.SetFlag("SKILL_HOVER", true);
        Engine.Frames("Pause", "");
        Assert.False(pause.sageReminder.activeSelf);
        Engine.NoExceptions();
    }

    [Fact]
    public void AnNpcFacesThePlayerDuringACutsceneOnly()
    {
        Player player = Engine.StartEmptySave();
        GlobalHub hub = GlobalHub.Instance;

        // An NPC to the player's right, looking away along +z.
        NPCGeneric npc = Engine.Box<NPCGeneric>("Npc", player, new Vector3(3, 1, 0), new Vector3(1, 2, 0.4f), false);
        npc.flagSpoken = "SPOKE_FACE";
        Cutscene cs = Engine.MakeCutscene("Greet", hub.GetArea().transform, t =>
        {
            SceneParts.Add<NPCFacePlayerCSEvent>("Face", t).npc = npc;
            Engine.Line(t, "HI");
        });
        cs.npcs = new List<NPC> { npc };

        // During the line it turns to look at the player (toward -x).
        hub.SetCutscene(cs);
        Engine.Frames("x60");
        Assert.True(npc.transform.forward.x < -0.95f, "forward " + npc.transform.forward);

        // After the cutscene it no longer follows the player.
        Engine.Frames("Interact", "x10");
        Assert.False(hub.CutsceneActive());
        Quaternion after = npc.transform.rotation;
        Engine.Frames("x30 Move=0,1", "x10");
        Assert.Equal(after, npc.transform.rotation);
        Engine.NoExceptions();
    }
}
