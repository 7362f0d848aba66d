// Stand-in for UnityEngine.SceneManagement: not the engine. There are no scene files: a scene is a
// builder registered by name (stand-in-only Register), which the example fills.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<(string name, AsyncOperation op)> pending = new List<(string, AsyncOperation)>();
        static Scene active;

        /// <summary>Stand-in-only: the code that creates a scene's objects.</summary>
        public static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Loads at once outside a frame; during a frame, at its end, as the engine does.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (EngineLoop.inFrame)
            {
                pending.Add((name, new AsyncOperation { progress = 0.9f }));
            }
            else
            {
                Load(name);
            }
        }

        /// <summary>
        /// Reports progress 0.9 until allowSceneActivation; then loads at the end of a frame and is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation { progress = 0.9f };
            pending.Add((name, op));
            return op;
        }

        internal static void LoadPending()
        {
            foreach ((string name, AsyncOperation op) in pending.ToArray())
            {
                if (op.allowSceneActivation)
                {
                    pending.Remove((name, op));
                    Load(name);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
        }

        static void Load(string name)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.transform.parent == null)
                {
                    EngineLoop.DestroyNow(go);
                }
            }
            active = new Scene { name = name };
            EngineLoop.BeginSceneBuild();
            try
            {
                build();
            }
            finally
            {
                EngineLoop.EndSceneBuild();
            }
        }
    }
}
