using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a clean data folder and runs frames through the example's own loop.
/// </summary>
static class Engine
{
    public static string Fresh()
    {
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "castle-tests-" + System.IO.Path.GetRandomFileName());
        Application.persistentDataPath = path;
        Application.quitRequested = false;
        Time.timeScale = 1;
        Debug.lines.Clear();
        Program.RegisterScenes();
        return path;
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    public static void Frames(params string[] lines)
    {
        Program.Run(lines);
    }

    public static void NoExceptions()
    {
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception:"));
    }

    /// <summary>
    /// Writes a save to the slot as the game does.
    /// </summary>
    public static void WriteSave(int num, Action<Save> fill)
    {
        Save save = new GameObject("TestSave", typeof(Save)).GetComponent<Save>();
        save.Initialize();
        fill(save);
        SaveHandler.SaveFile(save, num);
        UnityEngine.Object.Destroy(save.gameObject);
    }

    /// <summary>
    /// Opens the game on a slot, as the menu's load does, and waits until the player can move
    /// (the start's hitlag, landing fade and hurt pose).
    /// </summary>
    public static Player StartGame(int num)
    {
        GlobalHub.numSaveFile = num;
        Load("Game");
        Frames("x150");
        return GlobalHub.Instance.player;
    }
}
