using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Cutscenes and what they drive: a trigger that plays once, dialog boxes, switches whose state
/// the save keeps, multi-step raises and tosses, puzzles and the diorama.
/// </summary>
public class CutsceneTests
{
    static int Count(string line)
    {
        return Debug.lines.Count(l => l == line);
    }

    [Fact]
    public void CutsceneTriggerPlaysOnceAndSetsItsFlag()
    {
        Player player = Engine.StartEmptySave();
        Cutscene cs = Engine.MakeCutscene("Seen", GlobalHub.Instance.GetArea().transform, t => Engine.FlagEvent(t, "SEEN_RAN"));
        CutsceneTrigger trigger = Engine.Box<CutsceneTrigger>("Trigger", player, new Vector3(0, 1, 3), new Vector3(6, 2, 1), true);
        trigger.cutscene = cs;
        trigger.cutscenesRandom = new List<Cutscene>();
        trigger.setFlag = "SEEN_X";

        // Walk through it: it plays, then control comes back.
        Engine.Frames("x40 Move=0,1", "x20");
        Assert.Equal(1, Count("Set cutscene to: Seen"));
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("SEEN_X").On());
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("SEEN_RAN").On());
        Assert.False(GlobalHub.Instance.CutsceneActive());

        // Back through it and in again: nothing more.
        Engine.Frames("x40 Move=0,-1", "x40 Move=0,1", "x20");
        Assert.Equal(1, Count("Set cutscene to: Seen"));
        Engine.NoExceptions();
    }

    [Fact]
    public void DialogIgnoresTheOpeningPressThenCompletesThenCloses()
    {
        Engine.StartEmptySave();
        Cutscene cs = Engine.MakeCutscene("Talk", GlobalHub.Instance.GetArea().transform, t =>
        {
            Engine.Line(t, "HELLO_THERE_FRIEND");
            // A tick after the line, so it waits for the line to close.
            Engine.FlagEvent(t, "AFTER_TALK");
            t.GetChild(1).GetComponent<Event>().start = 1;
        });
        TMPro.TextMeshProUGUI text = UIController.Instance.dialogGraphic.GetComponentInChildren<TMPro.TextMeshProUGUI>();
        GlobalHub.Instance.SetCutscene(cs);

        // A press as it opens is ignored: still typing.
        Engine.Frames("", "Interact", "");
        Assert.True(UIController.Instance.IsDialogActive());
        Assert.Equal("HELLO_THERE_FRIEND", text.text);
        Assert.True(text.maxVisibleCharacters < 5, "visible " + text.maxVisibleCharacters);

        // The next press shows the whole line, with the continue prompt.
        Engine.Frames("x5", "Interact", "");
        Assert.True(UIController.Instance.IsDialogActive());
        Assert.Equal(18, text.maxVisibleCharacters);
        Assert.True(UIController.Instance.textContinueButton.gameObject.activeSelf);
        Assert.False(GlobalHub.Instance.GetSave().GetFlag("AFTER_TALK").On());

        // The next one closes it; the cutscene goes on to its next event and ends.
        Engine.Frames("Interact", "x10");
        Assert.False(UIController.Instance.IsDialogActive());
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("AFTER_TALK").On());
        Assert.False(GlobalHub.Instance.CutsceneActive());
        Engine.NoExceptions();
    }

    // A button that raises a gate and plays a cutscene setting GATE_UP, loaded by the area.
    static Raise Gate(Player player, out GenericActivationSwitch button)
    {
        Cutscene cs = Engine.MakeCutscene("GateOpens", GlobalHub.Instance.GetArea().transform, t => Engine.FlagEvent(t, "GATE_SEEN"));
        cs.flag = "GATE_UP";
        Raise gate = Engine.Box<Raise>("Gate", player, new Vector3(3, 1, 3), new Vector3(1, 2, 1), false);
        gate.flag = "GATE_UP";
        button = Engine.Box<GenericActivationSwitch>("Button", player, new Vector3(0, -0.45f, 3), new Vector3(2, 1, 2), false);
        button.flag = "GATE_UP";
        button.activates = new List<Activation> { gate };
        button.cutscene = cs;
        GlobalHub.Instance.GetArea().Activate();
        return gate;
    }

    [Fact]
    public void SwitchRaisesAGateThatStaysRaised()
    {
        Player player = Engine.StartEmptySave();
        GlobalHub hub = GlobalHub.Instance;
        Vector3 start = player.transform.position;
        Raise gate = Gate(player, out GenericActivationSwitch button);
        Vector3 low = gate.transform.position;
        Vector3 up = low + new Vector3(0, 2.5f, 0);

        // Jump onto the button: it sinks 0.2, the gate rises 2.5, the cutscene saves the flag.
        Engine.Frames("x10 Move=0,1", "x10 Jump Move=0,1", "x20 Move=0,1", "x300");
        Assert.Equal(1, Count("Set cutscene to: GateOpens"));
        Assert.True(hub.GetSave().GetFlag("GATE_UP").On());
        Assert.Equal(up, gate.transform.position);
        Assert.Equal(start.y - 0.65f, button.transform.position.y, 3);

        // Warp out and back: the area loads it raised and the pressed button stays down and quiet.
        Assert.True(hub.StartWarp(hub.areaStartNewFile, hub.positionStartNewFile.transform, false, Quaternion.identity));
        Engine.Frames("x200");
        Assert.True(hub.StartWarp(hub.areaStartNormal, hub.positionStartNormal.transform, false, Quaternion.identity));
        Engine.Frames("x200", "x10 Move=0,1", "x10 Jump Move=0,1", "x20 Move=0,1", "x30");
        Assert.Same(hub.areaStartNormal, hub.GetArea());
        Assert.Equal(up, gate.transform.position);
        Assert.Equal(1, Count("Set cutscene to: GateOpens"));
        Assert.True(player.transform.position.z > button.transform.position.z - 1, "on the button: " + player.transform.position);

        // Opening the slot again: a fresh gate loads raised from the save.
        player = Engine.StartGame(1);
        gate = Gate(player, out button);
        Engine.Frames("x5");
        Assert.Equal(start + new Vector3(3, 3.5f, 3), gate.transform.position);
        Assert.Equal(start.y - 0.65f, button.transform.position.y, 3);
        Engine.NoExceptions();
    }

    // An event under the cutscene that activates a, start ticks after the previous event.
    static void Activates(Transform cutscene, Activation a, int start)
    {
        CutsceneActivationEvent e = SceneParts.Add<CutsceneActivationEvent>("Activate", cutscene);
        e.activation = a;
        e.start = start;
    }

    [Fact]
    public void MultiStepGateRisesOneStepForEachActivation()
    {
        Player player = Engine.StartEmptySave();
        RaiseMultiple gate = Engine.Box<RaiseMultiple>("StepGate", player, new Vector3(3, 1, 3), new Vector3(1, 2, 1), false);
        gate.flag = "STEP_GATE";
        gate.raiseTime = 60;
        gate.raises = new List<Vector3> { new Vector3(0, 1, 0), new Vector3(0, 2, 0) };
        GlobalHub.Instance.GetArea().Activate();
        float low = gate.transform.position.y;
        Cutscene cs = Engine.MakeCutscene("GateSteps", GlobalHub.Instance.GetArea().transform, t =>
        {
            Activates(t, gate, 0);
            Activates(t, gate, 120);
        });
        GlobalHub.Instance.SetCutscene(cs);

        // The cutscene's first activation: once its raise time is over the gate rests one step (1) up.
        Engine.Frames("x100");
        Assert.Equal(low + 1, gate.transform.position.y, 3);

        // Its second, 120 ticks later: the gate rises on by the next step (2), to 3 up.
        Engine.Frames("x100");
        Assert.Equal(low + 3, gate.transform.position.y, 3);
        Engine.NoExceptions();
    }

    [Fact]
    public void TossedObjectRestsAtItsFinishForItsDestroyTimeThenGoes()
    {
        Player player = Engine.StartEmptySave();
        Transform area = GlobalHub.Instance.GetArea().transform;
        GameObject rock = Engine.Box("Rock", player, new Vector3(0, 1, 3), Vector3.one, false);
        Toss toss = SceneParts.Add<Toss>("Toss", area);
        toss.toToss = rock;
        toss.start = SceneParts.Object("TossStart", area).transform;
        toss.start.position = rock.transform.position;
        toss.finish = SceneParts.Object("TossFinish", area).transform;
        toss.finish.position = rock.transform.position + new Vector3(2, 0, 3);
        toss.arcHeight = 2;
        toss.duration = 20;
        toss.destroyOnFinish = true;
        toss.destroyTime = 30;
        GlobalHub.Instance.SetCutscene(Engine.MakeCutscene("RockThrown", area, t => Activates(t, toss, 0)));

        // The cutscene tosses the rock at once: it lands after 20 ticks and stays at the finish.
        Engine.Frames("x25");
        Assert.True(rock != null, "destroyed on landing");
        Assert.True(Vector3.Distance(toss.finish.position, rock.transform.position) < 0.001f, "at " + rock.transform.position);

        // 30 ticks after landing it is gone, with its toss.
        Engine.Frames("x30");
        Assert.True(rock == null);
        Assert.True(toss == null);
        Engine.NoExceptions();
    }

    // An electrode at an offset from the player, the orderCorrect-th to hit.
    static Electrode MakeElectrode(Player player, Vector3 offset, int order)
    {
        GameObject go = SceneParts.Object("Electrode" + order, GlobalHub.Instance.GetArea().transform, typeof(BoxCollider), typeof(Tint));
        go.transform.position = player.transform.position + offset;
        go.GetComponent<BoxCollider>().size = new Vector3(0.4f, 2, 0.4f);
        go.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        go.SetActive(false);
        Electrode e = go.AddComponent<Electrode>();
        e.orderCorrect = order;
        e.activateSFX = SceneParts.Sound("Hum", go.transform, 1, true);
        e.lightObj = SceneParts.Object("Light", go.transform);
        e.lightObj.SetActive(false);
        SceneParts.Add<SquishNStretch>("Model", go.transform).enabled = false;
        go.SetActive(true);
        return e;
    }

    [Fact]
    public void ElectrodesHitOutOfOrderResetThenInOrderSucceed()
    {
        Player player = Engine.StartWithSave(s => s.SetFlag("SKILL_ATTACK", true));
        // North, east, south, west around the player, to be hit in that order.
        Electrode[] es =
        {
            MakeElectrode(player, new Vector3(0, 0, 0.9f), 1), MakeElectrode(player, new Vector3(0.9f, 0, 0), 2),
            MakeElectrode(player, new Vector3(0, 0, -0.9f), 3), MakeElectrode(player, new Vector3(-0.9f, 0, 0), 4),
        };
        Cutscene success = Engine.MakeCutscene("ElectrodesDone", GlobalHub.Instance.GetArea().transform, t => Engine.FlagEvent(t, "ELECTRODES_DONE"));
        ElectrodeListener listener = SceneParts.Add<ElectrodeListener>("ElectrodeListener", GlobalHub.Instance.GetArea().transform);
        listener.successCutscene = success;
        string[] face = { "x4 Move=0,1", "x4 Move=1,0", "x4 Move=0,-1", "x4 Move=-1,0" };

        // East first is wrong: it lights, then 30 ticks later (slowed by the hit's hitlag) all go
        // off with the bad jingle.
        Engine.Frames(face[1], "x10", "Action", "x10");
        Assert.True(es[1].IsActivated(), "east not hit from " + player.transform.position);
        Engine.Frames("x60");
        Assert.All(es, e => Assert.False(e.IsActivated()));
        Assert.False(es[1].lightObj.activeSelf);
        Assert.True(StockSFX.Instance.jingleBad.isPlaying);

        // North, east, south, west: the success cutscene plays.
        for (int i = 0; i < 4; i++)
        {
            Engine.Frames(face[i], "x10", "Action", "x60");
            Assert.True(es[i].IsActivated(), "electrode " + i + " not hit from " + player.transform.position);
        }
        Engine.Frames("x20");
        Assert.Equal(1, Count("Set cutscene to: ElectrodesDone"));
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("ELECTRODES_DONE").On());
        Assert.True(listener == null);
        Engine.NoExceptions();
    }

    [Fact]
    public void FlamesSnuffedOutOfOrderRelightAndTheNextRoundStartsAfresh()
    {
        Player player = Engine.StartEmptySave();
        Transform area = GlobalHub.Instance.GetArea().transform;
        FlameHolder.CURRENT_NUM = 0;
        Flame prefab = SceneParts.Add<Flame>("Flame", SceneParts.PrefabHolder());
        prefab.friends = new Breakable[0];
        FlameListener listener = SceneParts.Add<FlameListener>("FlameListener", area);
        listener.successCutscene = Engine.MakeCutscene("FlamesDone", area, t => Engine.FlagEvent(t, "FLAMES_DONE"));
        listener.timer = SceneParts.Add<TimerObj>("FlameTimer", area);
        listener.timer.seconds = 60;
        // North, east, south, west holders, to be snuffed in that order.
        FlameHolder[] holders = new FlameHolder[4];
        for (int i = 0; i < 4; i++)
        {
            holders[i] = SceneParts.Add<FlameHolder>("Holder" + i, area);
            holders[i].flame = prefab;
            holders[i].correctOrder = i;
            holders[i].fl = listener;
        }
        Engine.Frames("");
        // A thrown item snuffs a holder's flame.
        void Snuff(int i)
        {
            Object.FindObjectsOfType<Flame>().First(f => f.fh == holders[i]).Whack(Whackable.WhackType.THROW, null);
            Engine.Frames("x10");
        }

        // East, north, south, west is wrong: the flames relight with the bad jingle.
        foreach (int i in new[] { 1, 0, 2, 3 })
        {
            Snuff(i);
        }
        Engine.Frames("x20");
        Assert.True(StockSFX.Instance.jingleBad.isPlaying);
        Assert.Equal(4, Object.FindObjectsOfType<Flame>().Count(f => f.fh != null));

        // North and east alone do not solve it while south and west burn; all four in order do.
        Snuff(0);
        Snuff(1);
        Assert.False(GlobalHub.Instance.GetSave().GetFlag("FLAMES_DONE").On());
        Snuff(2);
        Snuff(3);
        Engine.Frames("x20");
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("FLAMES_DONE").On());
        Assert.True(listener == null);
        Engine.NoExceptions();
    }

    [Fact]
    public void TorchesRelightWhenTheTimeRunsOutAndSnuffedInTimeSolveThePuzzle()
    {
        Player player = Engine.StartEmptySave();
        Transform area = GlobalHub.Instance.GetArea().transform;
        TorchListener listener = SceneParts.Add<TorchListener>("TorchListener", area);
        listener.successCutscene = Engine.MakeCutscene("TorchesDone", area, t => Engine.FlagEvent(t, "TORCHES_DONE"));
        listener.timer = SceneParts.Add<TimerObj>("TorchTimer", area);
        listener.timer.seconds = 1;
        Torch a = SceneParts.Add<Torch>("TorchA", area), b = SceneParts.Add<Torch>("TorchB", area);
        a.timer = b.timer = listener.timer;
        // Walls ahead of the player that snuff a, then b, then a again.
        Torch[] order = { a, b, a };
        for (int i = 0; i < 3; i++)
        {
            Engine.Box<ActivationTrigger>("Snuff" + i, player, new Vector3(0, 1, 2 + 3 * i), new Vector3(6, 2, 1), true).activation = order[i];
        }

        // Walk through the first wall: a is snuffed and the timer runs.
        Engine.Frames("x20 Move=0,1");
        Assert.True(a.Correct());
        Assert.True(GlobalHub.Instance.TimerActive());

        // Stand while the timer's second runs out: the timer ends and a is lit again.
        Engine.Frames("x80");
        Assert.False(GlobalHub.Instance.TimerActive());
        Assert.False(a.Correct(), "a still snuffed after the time ran out");

        // Snuffing b alone does not solve it; a again in time does.
        Engine.Frames("x35 Move=0,1");
        Assert.True(b.Correct());
        Assert.False(GlobalHub.Instance.GetSave().GetFlag("TORCHES_DONE").On());
        Engine.Frames("x30 Move=0,1", "x20");
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("TORCHES_DONE").On());
        Assert.True(listener == null);
        Engine.NoExceptions();
    }

    [Fact]
    public void TimedSwitchGoalReachedInTimeSetsTheFlag()
    {
        Player player = Engine.StartEmptySave();
        GlobalHub hub = GlobalHub.Instance;
        TimerObj timer = SceneParts.Add<TimerObj>("Timer", hub.GetArea().transform);
        timer.seconds = 5;
        Trigger goal = Engine.Box<Trigger>("Goal", player, new Vector3(0, 1, 8), new Vector3(4, 2, 1), true);
        TimedSwitch button = Engine.Box<TimedSwitch>("TimedButton", player, new Vector3(0, -0.45f, 3), new Vector3(2, 1, 2), false);
        button.flag = "RACE_WON";
        button.timer = timer;
        button.trig = goal;
        button.startCutscene = Engine.MakeCutscene("RaceStart", GlobalHub.Instance.GetArea().transform, t => Engine.FlagEvent(t, "RACE_STARTED"));
        button.endCutscene = Engine.MakeCutscene("RaceLost", GlobalHub.Instance.GetArea().transform, t => Engine.FlagEvent(t, "RACE_LOST"));

        // Jump onto the button: the HUD timer starts.
        Engine.Frames("x10 Move=0,1", "Jump Move=0,1", "x40 Move=0,1");
        Assert.True(hub.TimerActive());
        Assert.True(UIController.Instance.time.gameObject.activeSelf);
        Assert.Equal("4", UIController.Instance.time.text);

        // Run on to the goal in time: the timer ends, the flag is saved, the good jingle plays.
        Engine.Frames("x90 Move=0,1", "x5");
        Assert.True(goal.IsTriggered());
        Assert.False(hub.TimerActive());
        Assert.False(UIController.Instance.time.gameObject.activeSelf);
        Assert.True(hub.GetSave().GetFlag("RACE_WON").On());
        Assert.True(StockSFX.Instance.jingleGood.isPlaying);
        Assert.False(hub.GetSave().GetFlag("RACE_LOST").On());
        Engine.NoExceptions();
    }

    [Fact]
    public void DioramaFirstStageWantsTheSphereNorthOfThePrism()
    {
        Player player = Engine.StartEmptySave();
        DioramaSceneMaster master = Engine.Box<DioramaSceneMaster>("Diorama", player, new Vector3(5, 0.5f, 0), new Vector3(1, 1, 1), false);
        master.failure1 = Engine.MakeCutscene("Failure1", GlobalHub.Instance.GetArea().transform, t => Engine.FlagEvent(t, "DIORAMA_TRIED"));
        master.success1 = Engine.MakeCutscene("Success1", GlobalHub.Instance.GetArea().transform, t => Engine.FlagEvent(t, "DIORAMA_STAGE1"));
        DioramaToy prism = Engine.Box<DioramaToy>("Prism", player, new Vector3(5, 1.5f, 0), new Vector3(0.3f, 0.3f, 0.3f), false);
        prism.type = DioramaToy.DioramaToyType.PRISM;
        DioramaToy sphere = Engine.Box<DioramaToy>("Sphere", player, new Vector3(5, 1.5f, 1), new Vector3(0.3f, 0.3f, 0.3f), false);
        sphere.type = DioramaToy.DioramaToyType.SPHERE;
        Engine.Frames("x2");

        // The sphere south of the prism (greater z): the failure cutscene.
        master.Activate();
        Engine.Frames("x20");
        Assert.Contains("Scene1 failed: sphere is not north of prism", Debug.lines);
        Assert.Equal(1, Count("Set cutscene to: Failure1"));
        Assert.False(GlobalHub.Instance.GetSave().GetFlag("DIORAMA_STAGE1").On());

        // Moved north of it: the first success.
        sphere.transform.position += new Vector3(0, 0, -2);
        master.Activate();
        Engine.Frames("x20");
        Assert.Equal(1, Count("Set cutscene to: Success1"));
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("DIORAMA_STAGE1").On());
        Engine.NoExceptions();
    }
}
