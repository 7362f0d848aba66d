// The start: it does the engine's part and no more. It registers the builders of the two scenes,
// loads "MainMenu" and runs one frame a line of standard input, until the input ends or the game
// calls Application.Quit(). What the game logs is its output.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        RegisterScenes();
        SceneManager.LoadScene("MainMenu");
        Run(ReadLines());
    }

    public static void RegisterScenes()
    {
        SceneManager.Register("MainMenu", MainMenuScene.Build);
        SceneManager.Register("Game", GameScene.Build);
    }

    /// <summary>
    /// One frame a line: `Jump`, `Move=0,1`, `x60 Move=0,1` (60 frames), an empty line idles.
    /// </summary>
    public static void Run(IEnumerable<string> lines)
    {
        foreach (string line in InputScript.Expand(lines))
        {
            if (Application.quitRequested)
            {
                return;
            }
            InputScript.Feed(line);
            EngineLoop.Frame();
        }
    }

    static IEnumerable<string> ReadLines()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            yield return line;
        }
    }
}
