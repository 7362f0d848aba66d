using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game scene as the example builds it: loading a slot from the main menu, walking, the pause
/// menu and quitting, then the start position rules the load rests on.
/// </summary>
public class GameTests
{
    [Fact]
    public void LoadingAnEmptiedSlotFromTheMenuStartsANewFile()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        SaveHandler.DeleteFile(2);

        // Start, down to slot 2, select: the load runs and "Game" replaces the menu.
        Engine.Frames("x20", "Jump", "x15", "Move=0,-1", "x15", "Jump", "x5");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(2, GlobalHub.numSaveFile);
        Assert.Contains("New file, placing player in new file position", Debug.lines);
        GlobalHub hub = GlobalHub.Instance;
        Assert.Same(hub.areaStartNewFile, hub.GetArea());
        Assert.Equal(hub.positionStartNewFile.transform.position, hub.player.transform.position);
        Assert.True(hub.musicHandler.GetComponent<AudioSource>().isPlaying);

        // Control at once: no slow motion or hurt pose at the start.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Idle", Engine.Anim(hub.player).CurrentState);
        Engine.Frames("x5 Move=0,1");
        Assert.True(hub.player.transform.position.z > hub.positionStartNewFile.transform.position.z);
        Engine.NoExceptions();
    }

    [Fact]
    public void StartPositionFollowsTheSave()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        Engine.WriteSave(1, s => { });
        Engine.WriteSave(2, s => s.SetFlag(NPC.FLAG_CORRUPT, true));
        Engine.WriteSave(3, s => { s.SetFlag(NPC.FLAG_CORRUPT, true); s.SetFlag(NPC.FLAG_POSTGAME, true); });

        // A saved file starts at the normal position.
        Player player = Engine.StartGame(1);
        Assert.Contains("Existing file, placing player in regular position", Debug.lines);
        Assert.Equal(GlobalHub.Instance.positionStartNormal.transform.position, player.transform.position);

        // Corrupt and not yet postgame: the final boss position.
        player = Engine.StartGame(2);
        Assert.Contains("Existing file, placing player in final boss position", Debug.lines);
        Assert.Same(GlobalHub.Instance.areaStartCorrupt, GlobalHub.Instance.GetArea());
        Assert.Equal(GlobalHub.Instance.positionStartCorrupt.transform.position, player.transform.position);

        // Postgame ends the corrupt start.
        Debug.lines.Clear();
        player = Engine.StartGame(3);
        Assert.Contains("Existing file, placing player in regular position", Debug.lines);
        Assert.Equal(GlobalHub.Instance.positionStartNormal.transform.position, player.transform.position);
        Engine.NoExceptions();
    }

    [Fact]
    public void WalkingMovesThePlayerForwardOnTheFloor()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        Player player = Engine.StartGame(1);
        Vector3 start = player.transform.position;

        Engine.Frames("x60 Move=0,1");
        Vector3 end = player.transform.position;
        Assert.True(end.z - start.z > 3, "moved " + (end - start));
        Assert.Equal(start.x, end.x, 3);
        Assert.Equal(start.y, end.y, 3);
        Assert.Equal("Run", Engine.Anim(player).CurrentState);
        Engine.NoExceptions();
    }

    [Fact]
    public void PauseFreezesAndShowsTheSavesTotals()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        Engine.WriteSave(1, s =>
        {
            s.collectibles[(int)Collectible.CollectibleType.FELLA] = 3;
            s.collectibles[(int)Collectible.CollectibleType.NOTE] = 7;
            s.collectibles[(int)Collectible.CollectibleType.GRATITUDE] = 2;
            s.SetFlag("ITEM_PRINCESS_1", true);
        });
        Player player = Engine.StartGame(1);
        PauseMenu pause = (PauseMenu)MenuHandler.Instance.pauseMenu;

        // Pause: time stops, the player stays put under input, the totals are the save's.
        Engine.Frames("Pause", "");
        Vector3 at = player.transform.position;
        Engine.Frames("x20 Move=0,1");
        Assert.True(MenuHandler.Instance.IsMenuActive());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(at, player.transform.position);
        Assert.Equal(new[] { "3", "7", "2" }, new[] { pause.totalFellas.text, pause.totalNotes.text, pause.totalGratitude.text });
        Assert.Equal("WORLD_START", pause.worldName.text);
        Assert.Equal("???", pause.GetComponentInChildren<TotalsRow>().worldName.text);
        Assert.True(pause.GetComponentInChildren<InventoryScreenItem>().GetComponent<Image>().enabled);

        // Pause again closes it.
        Engine.Frames("Pause", "");
        Assert.False(MenuHandler.Instance.IsMenuActive());
        Assert.Equal(1, Time.timeScale);

        // During a warp Pause is ignored.
        GlobalHub hub = GlobalHub.Instance;
        Assert.True(hub.StartWarp(hub.areaStartNormal, hub.positionStartNormal.transform, false, Quaternion.identity));
        Engine.Frames("Pause", "");
        Assert.True(hub.WarpActive());
        Assert.False(MenuHandler.Instance.IsMenuActive());

        // A file without the item hides its icon.
        Engine.StartGame(2);
        Assert.False(MenuHandler.Instance.pauseMenu.GetComponentInChildren<InventoryScreenItem>().GetComponent<Image>().enabled);
        Engine.NoExceptions();
    }

    [Fact]
    public void QuitFromPauseSavesAndReturnsToTheMenu()
    {
        string path = Engine.Fresh();
        Engine.Load("MainMenu");
        Engine.StartGame(1);
        string file = System.IO.Path.Combine(path, "save1.json");
        File.SetLastWriteTimeUtc(file, new DateTime(2000, 1, 1));

        // Pause; its first option quits.
        Engine.Frames("Pause", "", "Jump", "");
        Assert.True(File.GetLastWriteTimeUtc(file).Year > 2000);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Null(UnityEngine.Object.FindObjectOfType<GlobalHub>());
        Engine.NoExceptions();
    }

    [Fact]
    public void NamelessDialogsFollowOneAnother()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        Engine.StartGame(1);

        // A dialog without a speaker hides the name plate; the next one still finds its text.
        for (int i = 0; i < 2; i++)
        {
            UIController.Instance.StartDialogPlainText(SceneParts.Text("LINE" + i));
            Engine.Frames("x30", "Interact", "x10");
            Assert.False(GlobalHub.Instance.CutsceneActive());
        }
        Assert.Contains("Starting dialog: LINE1", Debug.lines);
        Assert.False(UIController.Instance.dialogName.activeSelf);
        Engine.NoExceptions();
    }

    [Fact]
    public void DebugWorldSelectWarpsToTheChosenArea()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        Player player = Engine.StartGame(1);
        GlobalHub hub = GlobalHub.Instance;
        hub.setting = GlobalHub.Setting.DEBUG;

        // With a menu open, Select opens the area list; the second area is one down.
        Engine.Frames("Pause", "", "Select", "x20", "Move=0,-1", "x20", "Jump", "x200");
        Assert.Contains("Leaving: AreaNewFile", Debug.lines);
        Assert.Same(hub.areaStartNormal, hub.GetArea());
        Assert.False(hub.areaStartNewFile.gameObject.activeSelf);
        Assert.Equal(hub.GetWorld().transform.position, player.transform.position);
        Engine.NoExceptions();
    }

    [Fact]
    public void AchievementsAtStartFollowTheTotals()
    {
        Engine.Fresh();
        Engine.Load("MainMenu");
        Steamworks.SteamUserStats.AchievementsSet.Clear();

        // 35 cards and one fella past all of them: neither achievement.
        Engine.WriteSave(1, s =>
        {
            s.collectibles[(int)Collectible.CollectibleType.CARD] = 35;
            s.collectibles[(int)Collectible.CollectibleType.FELLA] = Sage.FLIGHT_REQ + 1;
        });
        Engine.StartGame(1);
        Assert.Empty(Steamworks.SteamUserStats.AchievementsSet);

        // 36 cards and exactly every fella: both.
        Engine.WriteSave(2, s =>
        {
            s.collectibles[(int)Collectible.CollectibleType.CARD] = 36;
            s.collectibles[(int)Collectible.CollectibleType.FELLA] = Sage.FLIGHT_REQ;
        });
        Engine.StartGame(2);
        Assert.Equal(new[] { "allCards", "allFellas" }, Steamworks.SteamUserStats.AchievementsSet);
        Engine.NoExceptions();
    }
}
