using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The world around the player: autosave, warps, music, height sounds, objects scaled by
/// proximity, tutorials, the encyclopedia, hazards, camera, fog and coffin lids, each driven
/// through the game scene as the example builds it.
/// </summary>
public class WorldTests
{
    // The save on disk, read back as the menu reads it.
    static Save OnDisk(int num)
    {
        Save save = new GameObject("DiskSave", typeof(Save)).GetComponent<Save>();
        SaveHandler.LoadFile(save, num);
        save.Initialize();
        UnityEngine.Object.Destroy(save.gameObject);
        return save;
    }

    [Fact]
    public void CardsAreSavedAtOnceNotesWaitForTheNextSave()
    {
        Player player = Engine.StartEmptySave();

        // A note, then a card, lie on the path ahead.
        Collectible note = Engine.Box<Collectible>("Note", player, new Vector3(0, 0.5f, 1.5f), Vector3.one, true);
        note.type = Collectible.CollectibleType.NOTE;
        note.gameObject.AddComponent<TwoStateExists>().flag = "NOTE_TEST";
        Collectible card = Engine.Box<Collectible>("Card", player, new Vector3(0, 0.5f, 4f), Vector3.one, true);
        card.type = Collectible.CollectibleType.CARD;
        card.gameObject.AddComponent<TwoStateExists>().flag = "CARD_TEST";

        // The note is counted but not written.
        Engine.Frames("x12 Move=0,1", "");
        Assert.Equal(1, GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.NOTE));
        Save disk = OnDisk(1);
        Assert.Equal(0, disk.GetCollectible(Collectible.CollectibleType.NOTE));
        Assert.False(disk.GetFlag("NOTE_TEST").On());

        // Past the first-note message, the card writes the file, the note and its flag with it.
        Engine.Frames("x60", "Interact", "x10", "x40 Move=0,1", "");
        Assert.True(card == null);
        disk = OnDisk(1);
        Assert.Equal(1, disk.GetCollectible(Collectible.CollectibleType.CARD));
        Assert.Equal(1, disk.GetCollectible(Collectible.CollectibleType.NOTE));
        Assert.True(disk.GetFlag("CARD_TEST").On());
        Assert.True(disk.GetFlag("FIRST_CARD").On());
        Engine.NoExceptions();
    }

    [Fact]
    public void WalkingIntoAWarpTriggerTakesThePlayerToTheOtherArea()
    {
        Player player = Engine.StartEmptySave();
        GlobalHub hub = GlobalHub.Instance;
        Area to = hub.areaStartNewFile;
        Destination dest = SceneParts.Add<Destination>("Dest", to.transform);
        dest.transform.localPosition = new Vector3(5, 0, -5);
        WarpTrigger warp = Engine.Box<WarpTrigger>("Warp", player, new Vector3(0, 0.5f, 1.5f), new Vector3(4, 2, 1), true);
        warp.area = to;
        warp.destination = dest;
        hub.GetSave().SetFlag("WORLD_ENTERED_World", false);
        // The warp stands in a zone that lowers the music's pitch.
        Engine.Box<PitchChangeTrigger>("LowPitch", player, new Vector3(0, 0.5f, 1), new Vector3(6, 3, 5), true);
        AudioSource music = hub.musicHandler.GetComponent<AudioSource>();

        // Walking in: the warp sound, then the screen darkens as the walk-in goes on; the zone
        // holds while the walk-in lifts the player's collider.
        Engine.Frames("x25 Move=0,1");
        Assert.True(hub.WarpActive(), "at " + player.transform.position);
        Assert.True(StockSFX.Instance.warpWorld.isPlaying);
        Engine.Frames("x40");
        Assert.True(UIController.Instance.screenFade.color.a > 0.5f, "fade " + UIController.Instance.screenFade.color.a);
        Assert.True(music.pitch < 0.6f, "pitch " + music.pitch);

        // A second warp meanwhile is refused.
        StockSFX.Instance.warpWorld.Stop();
        warp.ManualTrigger();
        Assert.Contains("Warning: Tried to activate warp while warp timer is active", Debug.lines);
        Assert.False(StockSFX.Instance.warpWorld.isPlaying);

        // Arrival in the other area, then the fade lifts.
        Engine.Frames("x120");
        Assert.False(hub.WarpActive());
        Assert.Same(to, hub.GetArea());
        Assert.False(hub.areaStartNormal.gameObject.activeSelf);
        Assert.True(hub.GetWorld().HasBeenEntered());
        Assert.Equal(dest.transform.position, player.transform.position);
        Assert.True(UIController.Instance.screenFade.color.a < 0.6f, "fade " + UIController.Instance.screenFade.color.a);

        // The zone stayed behind: the pitch goes back to the area's.
        Engine.Frames("x150");
        Assert.Equal(to.pitchChange, music.pitch, 2);
        Engine.NoExceptions();
    }

    [Fact]
    public void AQuietZoneLowersTheMusicUntilThePlayerLeaves()
    {
        Player player = Engine.StartEmptySave();
        AudioSource music = GlobalHub.Instance.musicHandler.GetComponent<AudioSource>();
        Engine.Frames("x300");
        float before = music.volume;
        QuietTrigger quiet = Engine.Box<QuietTrigger>("Quiet", player, new Vector3(0, 0.5f, 3f), new Vector3(6, 2, 3), true);
        quiet.volumeMusic = 0.2f;
        quiet.volumeAmbience = 1;

        // In the zone the music fades down.
        Engine.Frames("x15 Move=0,1", "x300");
        Assert.Contains(Debug.lines, l => l.StartsWith("Quiet Trigger Quiet enabled"));
        Assert.True(music.volume < before * 0.5f, before + " -> " + music.volume);

        // Out the far side it comes back.
        Engine.Frames("x40 Move=0,1", "x480");
        Assert.Contains(Debug.lines, l => l.StartsWith("Quiet Trigger Quiet disabled"));
        Assert.True(music.volume > before * 0.9f, before + " -> " + music.volume);
        Engine.NoExceptions();
    }

    [Fact]
    public void HeightSoundsFollowThePlayersHeightUpOrDown()
    {
        Player player = Engine.StartEmptySave();
        Transform area = GlobalHub.Instance.GetArea().transform;
        HeightBasedAudio[] sounds = new HeightBasedAudio[2];
        for (int i = 0; i < 2; i++)
        {
            sounds[i] = SceneParts.Object("Height", area, typeof(AudioSource), typeof(HeightBasedAudio)).GetComponent<HeightBasedAudio>();
            sounds[i].minHeight = player.transform.position.y;
            sounds[i].maxHeight = player.transform.position.y + 2;
            sounds[i].increaseUpward = i == 0;
        }
        AudioSource up = sounds[0].GetComponent<AudioSource>();
        AudioSource down = sounds[1].GetComponent<AudioSource>();

        // On the floor: the upward sound is silent, the downward one full.
        Engine.Frames("x2");
        Assert.Equal(0, up.volume, 2);
        Assert.Equal(1, down.volume, 2);

        // Up in a jump: the upward one rises, the downward one falls by as much.
        Engine.Frames("x3 Jump", "x10");
        Assert.True(up.volume > 0.1f, "up " + up.volume);
        Assert.Equal(1 - up.volume, down.volume, 2);
        Engine.NoExceptions();
    }

    [Fact]
    public void AnObjectScalesByThePlayersDistanceOnItsOwnAxis()
    {
        Player player = Engine.StartEmptySave();

        // An object far off along x, scaling by the distance on z.
        ScaleBasedOnProximity grow = SceneParts.Add<ScaleBasedOnProximity>("Grow", GlobalHub.Instance.GetArea().transform);
        grow.transform.position = player.transform.position + new Vector3(-50, 0, 0);
        grow.positionType = ScaleBasedOnProximity.PositionType.Z;
        grow.scaleMul = 1;
        grow.dist2 = 1;
        grow.distStart = 2;

        // Level with it on z: full size.
        Engine.Frames("x2");
        Assert.Equal(2, grow.transform.localScale.x, 2);

        // Walking on past it along z: back to normal size.
        Engine.Frames("x40 Move=0,1");
        Assert.True(player.transform.position.z - grow.transform.position.z > 3, "z " + player.transform.position.z);
        Assert.Equal(1, grow.transform.localScale.x, 2);
        Engine.NoExceptions();
    }

    [Fact]
    public void AJumpTutorialShowsUntilThePlayerJumps()
    {
        Player player = Engine.StartEmptySave();
        TutorialHandler tutorials = TutorialHandler.Instance;
        Image panel = tutorials.dialogUI[0].GetComponent<Image>();
        TutorialTrigger trigger = Engine.Box<TutorialTrigger>("JumpTutorial", player, new Vector3(0, 0.5f, 2f), new Vector3(4, 2, 1), true);
        trigger.type = TutorialNode.TutorialType.JUMP;

        // Walking through shows the panel with the jump text.
        Engine.Frames("x15 Move=0,1", "x40");
        Assert.Equal("TUTORIAL_JUMP_NAME", tutorials.textUIName.text);
        Assert.Equal("TUTORIAL_JUMP_KEYBOARD", tutorials.textUIInfo.text);
        Assert.True(panel.color.a > 0.9f, "alpha " + panel.color.a);

        // Jumping completes it: jingle, flag, the panel fades out.
        Engine.Frames("Jump", "");
        Assert.True(StockSFX.Instance.jingleGoodShort.isPlaying);
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("TUTORIAL_JUMP_COMPLETE").On());
        Engine.Frames("x40");
        Assert.Equal(0, panel.color.a);
        Engine.NoExceptions();
    }

    [Fact]
    public void TheEncyclopediaNamesOnlyUnlockedEntriesAndMutesTheMusic()
    {
        Engine.StartWithSave(s => s.SetFlag("ENC_B", true));
        AudioSource music = GlobalHub.Instance.musicHandler.GetComponent<AudioSource>();
        AudioSource menuTrack = GlobalHub.Instance.musicHandler.audioMenu;
        Assert.True(music.volume > 0);

        Encyclopedia enc = (Encyclopedia)MenuHandler.Instance.pauseMenu.GetComponentInChildren<MO_CHANGE_MENU>().menuScreen;
        EncyclopediaEntry[] entries = enc.GetComponentInChildren<CursorPage>().GetComponentsInChildren<EncyclopediaEntry>();

        // Pause, down to the encyclopedia, select: only B is named; the locked first entry shows
        // the default.
        Engine.Frames("Pause", "x20", "Move=0,-1", "x20", "Jump", "x20");
        Assert.True(MenuHandler.Instance.IsEncyclopedia());
        Assert.Equal(new[] { "????", "ENC_B_NAME", "????" }, new[] { entries[0].nameTextbox.text, entries[1].nameTextbox.text, entries[2].nameTextbox.text });
        Assert.Equal("ENC_DEFAULT_NAME", enc.nameTextbox.text);
        Assert.Equal(0, music.volume);
        Assert.True(menuTrack.isPlaying && menuTrack.volume > 0);

        // Down to B: its name, text, element and model.
        Engine.Frames("Move=0,-1", "x5");
        Assert.Equal("ENC_B_NAME", enc.nameTextbox.text);
        Assert.Equal("ENC_B_DESC", enc.descTextbox.text);
        Assert.Same(enc.texFire, enc.imageElement.texture);
        Assert.True(entries[1].model.activeSelf);
        Assert.False(enc.defaultEntry.model.activeSelf);

        // Escape goes back to the pause menu, brings the song back and silences the menu track.
        Engine.Frames("Pause", "x5");
        Assert.True(MenuHandler.Instance.IsMenuActive());
        Assert.False(MenuHandler.Instance.IsEncyclopedia());
        Assert.True(music.volume > 0);
        Assert.Equal(0, menuTrack.volume);
        Engine.NoExceptions();
    }

    [Fact]
    public void ASentryTracksThenFiresAndACutsceneStopsIt()
    {
        Player player = Engine.StartEmptySave();

        // A sentry off to the side; its range starts a step ahead of the player.
        ToggleTrigger range = Engine.Box<ToggleTrigger>("SentryRange", player, new Vector3(0, 0.5f, 3f), new Vector3(6, 2, 3), true);
        GameObject go = SceneParts.Object("Sentry", GlobalHub.Instance.GetArea().transform);
        go.SetActive(false);
        go.transform.position = player.transform.position + new Vector3(4, 2, 3);
        Sentry sentry = go.AddComponent<Sentry>();
        sentry.flag = "SENTRY_OFF";
        sentry.playerInRangeTrigger = range;
        sentry.head = SceneParts.Object("Head", go.transform, typeof(MeshRenderer));
        sentry.head.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material() };
        sentry.laser = SceneParts.Object("Laser", sentry.head.transform);
        sentry.laserFX = SceneParts.Object("LaserFX", sentry.head.transform);
        sentry.originalPlayerTrackerPosition = SceneParts.Object("Rest", go.transform);
        sentry.beginTrackingPlayerSFX = SceneParts.Sound("Track", go.transform);
        sentry.laserSFX = SceneParts.Sound("Laser", go.transform, 1, true);
        sentry.texActive = new Texture();
        sentry.texInactive = new Texture();
        go.SetActive(true);
        GlobalHub.Instance.GetArea().Activate();
        Assert.Same(sentry.texActive, sentry.head.GetComponent<MeshRenderer>().materials[0].mainTexture);

        // Walking in: the tracking sound, then after the reaction time the laser.
        Engine.Frames("x20 Move=0,1");
        Assert.True(sentry.beginTrackingPlayerSFX.isPlaying);
        Assert.False(sentry.laserFX.activeSelf);
        Engine.Frames("x40");
        Assert.True(sentry.laserFX.activeSelf);
        Assert.True(sentry.laser.transform.localScale.x > 1, "laser " + sentry.laser.transform.localScale);

        // A dialog stops it: the laser goes out and shrinks.
        float fired = sentry.laser.transform.localScale.x;
        UIController.Instance.StartDialogPlainText(SceneParts.Text("HALT"));
        Engine.Frames("x60");
        Assert.False(sentry.laserFX.activeSelf);
        Assert.False(range.IsTriggered());
        Assert.True(sentry.laser.transform.localScale.x < fired * 0.01f, fired + " -> " + sentry.laser.transform.localScale);
        Engine.NoExceptions();
    }

    [Fact]
    public void FocusPutsTheCameraBehindAndFirstPersonShowsTheReticle()
    {
        Player player = Engine.StartEmptySave();
        CameraHandler cams = GlobalHub.Instance.cameraHandler;
        Image reticle = UIController.Instance.reticle.GetComponent<Image>();

        // Holding Focus: the wind-up camera behind the player; letting go hands its pose to the
        // free look.
        Engine.Frames("x10 Focus");
        Assert.True(player.IsCameraBehindPlayer());
        Assert.True(cams.windUpCam.enabled);
        cams.windUpCam.transform.position = player.transform.position + new Vector3(0, 1, -3);
        Engine.Frames("");
        Assert.False(cams.windUpCam.enabled);
        Assert.Equal(cams.windUpCam.transform.position, cams.standardCam.transform.position);

        // First person on the ground: the look pose, its camera and the reticle shown.
        Engine.Frames("FirstPerson", "x10");
        Assert.True(player.InFirstPersonMode());
        Assert.True(cams.firstPersonCam.enabled);
        Assert.Equal("Look", Engine.Anim(player).CurrentState);
        Assert.True(reticle.color.a > 0.9f, "alpha " + reticle.color.a);

        // Pressed again it ends and the reticle fades.
        Engine.Frames("FirstPerson", "x40");
        Assert.False(player.InFirstPersonMode());
        Assert.False(cams.firstPersonCam.enabled);
        Assert.Equal(0, reticle.color.a);
        Engine.NoExceptions();
    }

    [Fact]
    public void CoffinLidsMustBeTouchedInOrder()
    {
        Player player = Engine.StartEmptySave();

        // Still lids 1 and 3 side by side under the raised player; lid 2 off to the side.
        player.transform.position += new Vector3(0, 3, 0);
        CoffinLid[] lids = new CoffinLid[3];
        for (int i = 0; i < 3; i++)
        {
            lids[i] = Engine.Box<CoffinLid>("Lid" + (i + 1), player, new Vector3(i == 1 ? 4 : 0, -1.5f, i * 1.25f), new Vector3(2, 1, 2), false);
            lids[i].num = i + 1;
            lids[i].range = 0;
        }
        float top = lids[2].transform.position.y;

        // Landing on lid 1 counts it: the good jingle and it raises.
        Engine.Frames("x30");
        Assert.Same(lids[0].transform, player.transform.parent);
        Assert.True(StockSFX.Instance.jingleGoodShort.isPlaying);

        // Past its raise the player jumps and lands on it again, then drops onto lid 3: refused,
        // the bad jingle and every lid sinks.
        Engine.Frames("x330", "Jump", "x60");
        Assert.Same(lids[0].transform, player.transform.parent);
        Engine.Frames("x15 Move=0,1", "x30");
        Assert.Same(lids[2].transform, player.transform.parent);
        Assert.True(StockSFX.Instance.jingleBad.isPlaying, "bad jingle");
        Engine.Frames("x60");
        Assert.True(lids[2].transform.position.y < top - 1, "lid 3 at " + lids[2].transform.position.y);
        Engine.NoExceptions();
    }

    [Fact]
    public void TheCameraInWaterGetsWaterFogAndTint()
    {
        Engine.StartEmptySave();
        Area area = GlobalHub.Instance.GetArea();
        FogHandlerNormal air = SceneParts.Add<FogHandlerNormal>("Fog", area.transform);
        air.color = Color.grey;
        air.density = 0.01f;
        FogHandlerNormal water = SceneParts.Add<FogHandlerNormal>("WaterFog", area.transform);
        water.color = Color.blue;
        water.density = 0.1f;
        area.normalFog = air;
        area.waterFog = water;
        RawImage tint = UIController.Instance.waterTint;
        Engine.Frames("x2");
        Assert.Equal(Color.grey, RenderSettings.fogColor);
        Assert.Equal(0.04f, tint.color.a, 4);

        // A pool around the camera.
        GameObject pool = SceneParts.Object("Pool", area.transform, typeof(BoxCollider));
        pool.tag = "Water";
        pool.GetComponent<BoxCollider>().isTrigger = true;
        pool.GetComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        pool.transform.position = GlobalHub.Instance.gCam.transform.position;
        Engine.Frames("x2");
        Assert.True(GlobalHub.Instance.cameraScript.IsCameraUnderwater());
        Assert.Equal(Color.blue, RenderSettings.fogColor);
        Assert.Equal(0.1f, RenderSettings.fogDensity);
        Assert.Equal(new Color(0, 0, 1, 0.6f), tint.color);

        // Out of the water: the air's fog again.
        pool.transform.position += new Vector3(0, -20, 0);
        Engine.Frames("x2");
        Assert.False(GlobalHub.Instance.cameraScript.IsCameraUnderwater());
        Assert.Equal(Color.grey, RenderSettings.fogColor);
        Assert.Equal(0.04f, tint.color.a, 4);
        Engine.NoExceptions();
    }
}
