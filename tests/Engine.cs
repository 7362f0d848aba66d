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
}
