using System;
using System.Collections.Generic;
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
    /// Opens the game on a slot, as the menu's load does, and runs the first frame.
    /// </summary>
    public static Player StartGame(int num)
    {
        GlobalHub.numSaveFile = num;
        Load("Game");
        Frames("");
        return GlobalHub.Instance.player;
    }

    /// <summary>
    /// The player's model animator, whose CurrentState names the pose.
    /// </summary>
    public static Animator Anim(Player player)
    {
        return player.GetModel().GetComponent<Animator>();
    }

    /// <summary>
    /// A box under the current area at an offset from the player: the components asked for, then
    /// a BoxCollider of the size, a trigger or solid.
    /// </summary>
    public static GameObject Box(string name, Player player, Vector3 offset, Vector3 size, bool trigger, params Type[] components)
    {
        GameObject go = SceneParts.Object(name, GlobalHub.Instance.GetArea().transform, components);
        go.transform.position = player.transform.position + offset;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// A box as above with one component added once it is placed, and that component returned.
    /// </summary>
    public static T Box<T>(string name, Player player, Vector3 offset, Vector3 size, bool trigger) where T : Component
    {
        return Box(name, player, offset, size, trigger).AddComponent<T>();
    }

    /// <summary>
    /// A small body lying still under the current area at an offset from the player, for a
    /// carryable to be added to.
    /// </summary>
    public static GameObject Pickup(string name, Player player, Vector3 offset)
    {
        GameObject go = SceneParts.Object(name, GlobalHub.Instance.GetArea().transform, typeof(Rigidbody), typeof(SphereCollider));
        go.GetComponent<SphereCollider>().radius = 0.2f;
        go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        go.transform.position = player.transform.position + offset;
        return go;
    }

    /// <summary>
    /// A cutscene under the parent (or at the root) as a level holds it: made asleep, its events
    /// added by fill, then woken.
    /// </summary>
    public static Cutscene MakeCutscene(string name, Transform parent, Action<Transform> fill)
    {
        GameObject go = SceneParts.Object(name, parent);
        go.SetActive(false);
        Cutscene cutscene = go.AddComponent<Cutscene>();
        cutscene.npcs = new List<NPC>();
        cutscene.flag = "";
        fill?.Invoke(go.transform);
        go.SetActive(true);
        return cutscene;
    }

    /// <summary>
    /// A dialog event under the cutscene showing the key as its text and waiting for the player.
    /// </summary>
    public static void Line(Transform cutscene, string key)
    {
        GameObject line = SceneParts.Object("Dialog", cutscene, typeof(Dialog), typeof(DialogEvent));
        line.GetComponent<Dialog>().text = SceneParts.Text(key);
        line.GetComponent<DialogEvent>().autoComplete = false;
    }

    /// <summary>
    /// An event under the cutscene that sets the flag.
    /// </summary>
    public static void FlagEvent(Transform cutscene, string flag)
    {
        SceneParts.Add<CutsceneFlagEvent>("Flag", cutscene).flag = flag;
    }

    /// <summary>
    /// A cutscene of one dialog line, keyed by its name, that waits for the player.
    /// </summary>
    public static Cutscene Message(string name, Transform parent)
    {
        return MakeCutscene(name, parent, t => Line(t, name.ToUpperInvariant()));
    }

    /// <summary>
    /// From a clean data folder and the main menu, opens slot 1 holding a save that fill wrote,
    /// as most game tests begin.
    /// </summary>
    public static Player StartWithSave(Action<Save> fill)
    {
        Fresh();
        Load("MainMenu");
        WriteSave(1, fill);
        return StartGame(1);
    }

    /// <summary>
    /// As StartWithSave, with an empty save.
    /// </summary>
    public static Player StartEmptySave()
    {
        return StartWithSave(s => { });
    }
}
