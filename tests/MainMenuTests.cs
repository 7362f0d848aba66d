/*
 * Drives the MainMenu scene one frame at a time with scripted input lines, then checks the
 * resulting menu state, UI text, PlayerPrefs values and files in the data folder. Every test that
 * uses menus calls Start first, so it begins with an empty folder, known static settings and a
 * loaded scene. The open menu is a private field, so OpenMenu reads it through reflection, and the
 * UI is looked up by object name. The last tests skip input and call SaveHandler and FileRow
 * directly on slot files whose lengths and contents are checked on disk.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The main menu as the example builds it: menus, save slots, settings, exit and the CRT filter,
/// then the save file rules the slots rest on.
/// </summary>
public class MainMenuTests
{
    // A clean data folder, settings as a new process has them, and the main menu after the menus'
    // input cooldown has passed.
    static string Start()
    {
        // Later tests combine this returned folder with "save1.json" or "playerprefs.json" to
        // inspect what the game wrote.
        string path = Engine.Fresh();
        // These fields are static and survive a scene load, so a value one test changes, such as
        // volume 0.9 or an inverted X axis, would otherwise carry into the next test.
        PlayerPrefHandler.volumeMusic = 0.7f;
        PlayerPrefHandler.volumeGlobal = 0.7f;
        PlayerPrefHandler.cameraSensitivity = 0.5f;
        PlayerPrefHandler.xAxisInverted = false;
        PlayerPrefHandler.yAxisInverted = false;
        PlayerPrefHandler.blurFilterEnabled = true;
        PlayerPrefHandler.fullScreen = false;
        Engine.Load("MainMenu");
        Engine.Frames("x20");
        return path;
    }

    static MenuScreen OpenMenu(MenuHandler handler = null)
    {
        // GetField returns null if the field is renamed, and the next line then throws, so every
        // test that reads the open menu depends on the name "menu".
        FieldInfo menu = typeof(MenuHandler).GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance);
        // A null argument means the current singleton; a test passes a handler it kept itself so
        // the read still works after "Game" has replaced the menu scene.
        return (MenuScreen)menu.GetValue(handler ?? MenuHandler.Instance);
    }

    static T Find<T>(string name) where T : Component
    {
        // GameObject.Find sees only active objects, so a missing or inactive name ends in a
        // NullReferenceException rather than a null result.
        return GameObject.Find(name).GetComponent<T>();
    }

    // Writes a save with the first cave entered (or not) and this many fellas.
    static void WriteSave(int num, bool entered, int fellas, int cards = 0)
    {
        Engine.WriteSave(num, save =>
        {
            save.SetFlag("CAVE_FIRST_ENTRY", entered);
            // Collectible counts are indexed by casting the enum to int; cards default to 0 so
            // only the badge test has to set them.
            save.collectibles[(int)Collectible.CollectibleType.FELLA] = fellas;
            save.collectibles[(int)Collectible.CollectibleType.CARD] = cards;
        });
    }

    [Fact]
    public void MenuCursorMovesSelectsAndEscapes()
    {
        Start();
        MenuScreen title = MenuHandler.Instance.startMenu;
        Assert.Same(title, OpenMenu());
        CursorPage page = title.GetComponentInChildren<CursorPage>();
        AudioSource move = MenuHandler.Instance.menuMove;

        // One option a press, with the move sound; the last option stops the cursor silently.
        Engine.Frames("Move=0,-1");
        Assert.Equal("Options", page.GetMenuOption().name);
        Assert.True(move.isPlaying);
        Engine.Frames("x15", "Move=0,-1");
        Assert.Equal("Exit", page.GetMenuOption().name);
        Engine.Frames("x15", "Move=0,-1");
        Assert.Equal("Exit", page.GetMenuOption().name);
        // The third press hits the last option, so the cursor stays on Exit and the move sound
        // does not play.
        Assert.False(move.isPlaying);

        // Back up to the start option; Jump opens the file select.
        Engine.Frames("x15", "Move=0,1", "x15", "Move=0,1", "x15", "Jump");
        Assert.IsType<FileSelectMenu>(OpenMenu());

        // Escape goes back to the title, which cannot be escaped.
        Engine.Frames("", "Escape");
        Assert.Same(title, OpenMenu());
        // Backing out of a menu plays the select sound.
        Assert.True(MenuHandler.Instance.menuSelect.isPlaying);
        Engine.Frames("", "Escape");
        Assert.Same(title, OpenMenu());
        Assert.Contains("This menu cannot be escaped", Debug.lines);

        // A menu that opens and updates itself steps down its options the same way.
        GameObject go = SceneParts.Ui("SelfMenu", title.transform.parent);
        // Built inactive, so the menu's Awake and OnEnable run only at SetActive(true), after its
        // options exist.
        go.SetActive(false);
        SelfUpdateMenu self = go.AddComponent<SelfUpdateMenu>();
        self.playerInput = title.playerInput;
        Transform selfPage = MainMenuScene.CursorPageOf(self);
        foreach (string name in new[] { "A", "B", "C" })
        {
            // Each option goes in at index childCount - 1, so the page's existing last child stays
            // last and A, B, C keep their order: [X] → [A, X] → [A, B, X] → [A, B, C, X].
            MainMenuScene.Option<MO_EXIT_GAME>(name, selfPage, selfPage.childCount - 1);
        }
        go.SetActive(true);
        Engine.Frames("Move=0,-1", "x15", "Move=0,-1");
        Assert.Equal("C", selfPage.GetComponent<CursorPage>().GetMenuOption().name);
        Engine.NoExceptions();
    }

    [Fact]
    public void FileSelectShowsNewOrFellaCount()
    {
        Start();
        WriteSave(2, true, 5);

        Engine.Frames("Jump");
        // FindObjectsOfType returns no set order, so the rows are sorted by slot number to line up
        // with slots 1 to 3.
        FileRow[] rows = Object.FindObjectsOfType<FileRow>().OrderBy(r => r.num).ToArray();
        // Only slot 2 was written, so the other rows show the new-file text.
        Assert.Equal(new[] { "FILE_NEW", "5", "FILE_NEW" }, rows.Select(r => r.textDisplayFellaCount.text));
        Assert.True(rows[1].spriteFella.activeSelf);
        Assert.False(rows[0].spriteFella.activeSelf);
        Engine.NoExceptions();
    }

    [Fact]
    public void SelectingASlotWakesTheDragonAndLoadsTheGame()
    {
        Start();
        // Jump opens the file select, and one move down puts the cursor on the second row, which
        // is why slot 2 loads below.
        Engine.Frames("Jump", "x15", "Move=0,-1", "x15");
        MenuHandler handler = MenuHandler.Instance;
        DragonMainMenu dragon = Object.FindObjectOfType<DragonMainMenu>();
        Assert.Equal("Sleep", dragon.GetComponent<Animator>().CurrentState);
        Animator animator = dragon.GetComponent<Animator>();

        // The load starts at once; with nothing to wait for, "Game" replaces the menu that frame.
        Engine.Frames("Jump");
        Assert.IsType<LoadingMenu>(OpenMenu(handler));
        Assert.Equal("A_Awaken", animator.CurrentState);
        Assert.True(dragon.sfxGrunt.isPlaying);
        Assert.Contains("Loading save file 2", Debug.lines);
        Assert.Equal(2, GlobalHub.numSaveFile);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DeletingASlotEmptiesItsFile()
    {
        string path = Start();
        WriteSave(1, true, 3);
        Engine.Frames("Jump");
        FileRow row = Find<FileRow>("File1");
        Assert.Equal("3", row.textDisplayFellaCount.text);

        // The fourth option leads to the delete menu; its first option deletes slot 1.
        Engine.Frames("x15", "Move=0,-1", "x15", "Move=0,-1", "x15", "Move=0,-1", "x15", "Jump", "", "Jump");
        // Deleting truncates the file to zero bytes instead of removing it.
        Assert.Equal(0, new FileInfo(System.IO.Path.Combine(path, "save1.json")).Length);
        Assert.IsType<FileSelectMenu>(OpenMenu());
        Assert.Equal("FILE_NEW", row.textDisplayFellaCount.text);
        // The row reloads the now empty file, which logs the load error and falls back to
        // FILE_NEW.
        Assert.Contains(Debug.lines, l => l.StartsWith("Error: Error loading save"));
        Engine.NoExceptions();
    }

    [Fact]
    public void OptionsChangeVolumeAndAxisAndSaveOnExit()
    {
        string path = Start();

        // First run wrote the defaults.
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("VOLUME_MUSIC"), 4);
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("VOLUME_GLOBAL"), 4);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("CAMERA_SENSITIVITY"), 4);
        // Booleans are stored as 0 or 1, in the order X axis, Y axis, blur (on by default) and
        // fullscreen.
        Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { "X_AXIS_INVERTED", "Y_AXIS_INVERTED", "BLUR_FILTER_ENABLED", "FULLSCREEN" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.True(File.Exists(System.IO.Path.Combine(path, "playerprefs.json")));

        // Options, then volume up twice.
        Engine.Frames("Move=0,-1", "", "Jump", "", "Jump", "", "Jump");
        Assert.Equal("OptionsMenu", OpenMenu().name);
        Assert.Equal(0.9f, PlayerPrefHandler.volumeGlobal, 4);
        Assert.Equal(0.9f, AudioListener.volume, 4);

        // Down to the X axis option: selecting it toggles its text.
        MO_AXIS axisX = Find<MO_AXIS>("AxisX");
        Assert.Equal("OPTION_OFF", axisX.text.text);
        // Four moves down from the volume entry reach the X axis toggle.
        Engine.Frames("x15", "Move=0,-1", "x15", "Move=0,-1", "x15", "Move=0,-1", "x15", "Move=0,-1", "x15", "Jump");
        Assert.Equal("OPTION_ON", axisX.text.text);
        Assert.True(PlayerPrefHandler.xAxisInverted);

        // Leaving writes the prefs; a new handler reads them back.
        Engine.Frames("", "Escape");
        Assert.Equal("TitleMenu", OpenMenu().name);
        Assert.Contains("\"X_AXIS_INVERTED\":1", File.ReadAllText(System.IO.Path.Combine(path, "playerprefs.json")));
        // The statics are overwritten before reloading, so matching values afterwards must come
        // from the file, not from memory.
        PlayerPrefHandler.volumeGlobal = 0.2f;
        PlayerPrefHandler.xAxisInverted = false;
        Engine.Load("MainMenu");
        Engine.Frames("");
        Assert.Equal(0.9f, PlayerPrefHandler.volumeGlobal, 4);
        Assert.True(PlayerPrefHandler.xAxisInverted);
        Engine.NoExceptions();
    }

    [Fact]
    public void SensitivityAndVolumeStopAtTheirEnds()
    {
        Start();
        MO_CAMERA_SENSITIVITY up = Find<MO_CAMERA_SENSITIVITY>("SensitivityUp");
        MO_CAMERA_SENSITIVITY down = Find<MO_CAMERA_SENSITIVITY>("SensitivityDown");
        // From 0.5, five steps of 0.1 reach 1.0; the sixth is refused.
        for (int i = 0; i < 5; i++)
        {
            Assert.True(up.OnSelect());
        }
        // The display updates on the next frame, not inside OnSelect.
        Engine.Frames("");
        Assert.Equal("100%", Find<TMPro.TextMeshProUGUI>("SensitivityDisplay").text);
        Assert.False(up.OnSelect());
        Assert.Equal(1f, PlayerPrefHandler.cameraSensitivity);
        // From 1.0, ten steps down reach 0; the eleventh is refused.
        for (int i = 0; i < 10; i++)
        {
            Assert.True(down.OnSelect());
        }
        Assert.False(down.OnSelect());

        MO_VolumeControl volume = Find<MO_VolumeControl>("VolumeUp");
        for (int i = 0; i < 5; i++)
        {
            volume.OnSelect();
        }
        // From 0.7, five steps would give 1.2, but the volume stops at 1.
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void ExitQuitsAndEndsTheLoop()
    {
        Start();
        int before = Time.frameCount;
        Engine.Frames("Move=0,-1", "x15", "Move=0,-1", "x15", "Jump", "x100");
        Assert.True(Application.quitRequested);
        // The frames that run are 1 + 15 + 1 + 15 + 1 = 33; the quit ends the loop before any of
        // the 100 idle frames.
        Assert.Equal(before + 33, Time.frameCount);
    }

    [Fact]
    public void CrtFilterFollowsThePreference()
    {
        Engine.Fresh();
        // With PLAYER_PREFS_SET present, the handler uses the stored 0 instead of writing
        // first-run defaults, which turn the filter on.
        PlayerPrefs.SetInt("PLAYER_PREFS_SET", 1);
        PlayerPrefs.SetInt("BLUR_FILTER_ENABLED", 0);
        Engine.Load("MainMenu");
        CRTEffect crt = Camera.main.GetComponent<CRTEffect>();
        int blits = Graphics.blitCount;
        Engine.Frames("x3");
        Assert.False(crt.enabled);
        // A disabled effect blits nothing over three frames.
        Assert.Equal(blits, Graphics.blitCount);

        // On: the effect filters the camera image every frame.
        PlayerPrefs.SetInt("BLUR_FILTER_ENABLED", 1);
        Engine.Load("MainMenu");
        crt = Camera.main.GetComponent<CRTEffect>();
        Engine.Frames("x3");
        Assert.True(crt.enabled);
        // One blit per rendered frame: three frames give +3.
        Assert.Equal(blits + 3, Graphics.blitCount);
        Engine.NoExceptions();
    }

    // Issue 3: the save jobs through SaveHandler and FileRow, as the game calls them.

    [Fact]
    public void SaveRoundTripKeepsFlagsTotalsAndNotes()
    {
        string path = Start();
        // The row's own prefab is used, so the saves match the type FileRow loads.
        Save prefab = Find<FileRow>("File1").savePrefab;
        Save save = Object.Instantiate(prefab);
        save.Initialize();
        save.SetFlag("CAVE_FIRST_ENTRY", true);
        save.collectibles[(int)Collectible.CollectibleType.FELLA] = 4;
        save.collectibles[(int)Collectible.CollectibleType.NOTE] = 10;
        save.AddFellaNote(2, 3);
        SaveHandler.SaveFile(save, 1);
        // The whole save is written as a single line.
        Assert.Single(File.ReadAllLines(System.IO.Path.Combine(path, "save1.json")));

        Save loaded = Object.Instantiate(prefab);
        Assert.True(SaveHandler.LoadFile(loaded, 1));
        loaded.Initialize();
        Assert.True(loaded.GetFlag("CAVE_FIRST_ENTRY").On());
        // A flag that was never set reads as off.
        Assert.False(loaded.GetFlag("NEVER_SET").On());
        Assert.Equal(4, loaded.GetCollectible(Collectible.CollectibleType.FELLA));
        // The three notes given to fella 2 come off the total: 10 − 3 = 7.
        Assert.Equal(7, loaded.GetCollectible(Collectible.CollectibleType.NOTE));
        Assert.Equal(3, loaded.GetFellaNotes(2));
    }

    [Fact]
    public void MissingDeletedAndDebugSlots()
    {
        string path = Engine.Fresh();
        Engine.Load("MainMenu");
        Save prefab = Find<FileRow>("File1").savePrefab;
        string file = System.IO.Path.Combine(path, "save2.json");

        // A missing file is created; the load still reports false.
        Assert.False(SaveHandler.LoadFile(Object.Instantiate(prefab), 2));
        Assert.True(File.Exists(file));
        Assert.True(SaveHandler.LoadFile(Object.Instantiate(prefab), 2));

        // Deleting empties the file and keeps it; loading it then fails with an error.
        SaveHandler.DeleteFile(2);
        Assert.Equal(0, new FileInfo(file).Length);
        Assert.False(SaveHandler.LoadFile(Object.Instantiate(prefab), 2));
        Assert.Contains(Debug.lines, l => l.StartsWith("Error: Error loading save"));

        // Slot 999 is no slot: no file is touched.
        Assert.False(SaveHandler.LoadFile(Object.Instantiate(prefab), SaveHandler.SAVE_FILE_DEBUG));
        Assert.False(File.Exists(System.IO.Path.Combine(path, "save999.json")));
        Assert.Contains(Debug.lines, l => l.StartsWith("Warning: Save file not set"));
    }

    [Fact]
    public void FileRowShowsNewUntilTheCaveThenFellasAndBadges()
    {
        Start();
        FileRow row = Find<FileRow>("File1");

        // Until the cave flag is set, the row shows FILE_NEW whatever the fella count.
        WriteSave(1, false, Sage.FLIGHT_REQ - 1);
        row.Open();
        Assert.Equal("FILE_NEW", row.textDisplayFellaCount.text);
        Assert.False(row.spriteFella.activeSelf);

        WriteSave(1, true, Sage.FLIGHT_REQ - 1);
        row.Open();
        Assert.Equal((Sage.FLIGHT_REQ - 1).ToString(), row.textDisplayFellaCount.text);
        Assert.True(row.spriteFella.activeSelf);
        Assert.False(row.spriteAllFellas.activeSelf);

        // The badges show at exactly all fellas and all 36 cards.
        WriteSave(1, true, Sage.FLIGHT_REQ, 36);
        row.Open();
        Assert.True(row.spriteAllFellas.activeSelf);
        Assert.True(row.spriteAllCards.activeSelf);
        // The badges need exact counts: one fella over FLIGHT_REQ, or one card under 36, hides
        // both.
        WriteSave(1, true, Sage.FLIGHT_REQ + 1, 35);
        row.Open();
        Assert.False(row.spriteAllFellas.activeSelf);
        Assert.False(row.spriteAllCards.activeSelf);
        Engine.NoExceptions();
    }
}
