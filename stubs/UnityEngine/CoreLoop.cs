// Stand-in for the engine's player loop, Time and coroutines: not the engine. EngineLoop is
// stand-in-only: the example and the tests call Frame() to run one frame at 60 fps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, float time)> toDestroy = new List<(Object, float)>();
        static int holdAwake;
        static double fixedAccumulator;
        internal static bool inFrame;

        /// <summary>
        /// While a scene is built, Awake and OnEnable wait until every field is wired.
        /// </summary>
        public static void BeginSceneBuild()
        {
            holdAwake++;
        }

        public static void EndSceneBuild()
        {
            holdAwake--;
            if (holdAwake == 0)
            {
                foreach (GameObject go in GameObject.all.ToArray())
                {
                    if (go.transform.parent == null)
                    {
                        Activate(go);
                    }
                }
            }
        }

        /// <summary>
        /// Sends Awake and OnEnable to what has just become active in the hierarchy.
        /// </summary>
        internal static void Activate(GameObject root)
        {
            if (holdAwake > 0 || !root.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in root.components.ToArray())
            {
                if (c.destroyed || !root.activeInHierarchy)
                {
                    continue;
                }
                if (!c.awoken)
                {
                    c.awoken = true;
                    Messages.Call(c, "Awake");
                }
                if (c is Behaviour b && b.enabledState && !c.enableSent && root.activeInHierarchy)
                {
                    c.enableSent = true;
                    Messages.Call(c, "OnEnable");
                }
            }
            foreach (Transform child in root.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (Component c in root.components.ToArray())
            {
                if (c.enableSent)
                {
                    c.enableSent = false;
                    Messages.Call(c, "OnDisable");
                }
            }
            foreach (Coroutine co in coroutines.Where(co => co.owner.gameObject == root))
            {
                co.done = true;
            }
            foreach (Transform child in root.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (!(obj is null))
            {
                toDestroy.Add((obj, Time.time + delay));
            }
        }

        /// <summary>
        /// Destroys at once: OnDisable and OnDestroy, then the object compares equal to null.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                DestroyTree(go);
                go.transform.parentRef?.children.Remove(go.transform);
                go.transform.parentRef = null;
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                if (c.enableSent)
                {
                    c.enableSent = false;
                    Messages.Call(c, "OnDisable");
                }
                if (c.awoken)
                {
                    Messages.Call(c, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken)
                {
                    Messages.Call(c, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            GameObject.all.Remove(go);
        }

        /// <summary>
        /// Runs one frame: new Starts, fixed steps with physics, Update, coroutines, LateUpdate, the
        /// cameras' render messages, then the destroys and a scene load that were asked for.
        /// </summary>
        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                Time.time += Time.deltaTime;
                Time.unscaledTime += Time.unscaledDeltaTime;
                RunStarts();
                fixedAccumulator += Time.deltaTime;
                while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    Time.inFixedTimeStep = true;
                    Broadcast("FixedUpdate");
                    Physics.Step();
                    Time.inFixedTimeStep = false;
                }
                // What physics callbacks made starts before its first Update, in this frame.
                RunStarts();
                Broadcast("Update");
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (!c.done && c.owner && c.startFrame != Time.frameCount)
                    {
                        c.Step();
                    }
                }
                coroutines.RemoveAll(c => c.done || !c.owner);
                Broadcast("LateUpdate");
                Camera.RenderAll();
                foreach ((Object obj, float time) in toDestroy.ToArray())
                {
                    if (time <= Time.time)
                    {
                        toDestroy.Remove((obj, time));
                        DestroyNow(obj);
                    }
                }
            }
            finally
            {
                inFrame = false;
            }
            SceneManagement.SceneManager.LoadPending();
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (GameObject go in GameObject.all.ToArray())
                {
                    if (!go.activeInHierarchy)
                    {
                        continue;
                    }
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour m && !m.started && m.awoken && m.enabledState && !m.destroyed && go.activeInHierarchy)
                        {
                            m.started = true;
                            any = true;
                            if (Messages.Call(m, "Start") is IEnumerator routine)
                            {
                                m.StartCoroutine(routine);
                            }
                        }
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour m && m.started && m.enabledState && !m.destroyed && go.activeInHierarchy)
                    {
                        Messages.Call(m, message);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// The stub advances this only once per frame, so FixedUpdate reads the frame's time. Unity
        /// instead returns the fixed-step time inside FixedUpdate.
        /// </summary>
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static bool inFixedTimeStep { get; internal set; }
        /// <summary>
        /// Defaults to 1/60 here, while Unity's default fixed timestep is 0.02 seconds.
        /// </summary>
        public static float fixedDeltaTime = 1 / 60f;

        public static float deltaTime
        {
            // Outside a fixed step this stub gives a fixed timeScale/60 per frame, where Unity
            // measures the real frame time. At timeScale 0.5 every frame is 1/120 s, so one fixed
            // step of 1/60 runs every second frame.
            get { return inFixedTimeStep ? fixedDeltaTime : timeScale / 60f; }
        }

        public static float unscaledDeltaTime
        {
            // This is always 1/60 here, while Unity reports the real time elapsed since the last
            // frame.
            get { return 1 / 60f; }
        }
    }

    public class YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    /// <summary>
    /// Steps once a frame: null waits a frame, a nested IEnumerator runs first.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        internal int startFrame = Time.frameCount;
        Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> waiting;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Step()
        {
            while (!done && stack.Count > 0)
            {
                if (waiting != null)
                {
                    if (!waiting())
                    {
                        return;
                    }
                    waiting = null;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                // Any other yielded value only waits one frame in this stub, unlike Unity. In
                // Unity, a WaitForSeconds waits its seconds and an AsyncOperation waits until it
                // is done. Here, yielding an AsyncOperation or a WaitForSeconds resumes on the
                // next Frame() call.
                waiting = () => true;
                return;
            }
            done = true;
        }
    }
}
