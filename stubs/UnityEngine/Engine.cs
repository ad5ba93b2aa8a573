// Stand-in for Unity's player loop, which has no public API of this shape: Engine is what the
// player and the tests drive. Each Step is one frame of fixed game time: scene loads, Start,
// Update, coroutines, then the layout pass. Messages are found by name at any visibility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>A power of two, so waits and durations add up exactly.</summary>
        public const float step = 1f / 64;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Step()
        {
            Time.frameCount++;
            Time.time += step;
            SceneManager.Process();
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.isActiveAndEnabled && !b.started)
                {
                    b.started = true;
                    // Start is invoked as a plain method. A Start that returns IEnumerator
                    // therefore never runs its body here, whereas Unity runs it as a coroutine.
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.isActiveAndEnabled)
                {
                    Send(b, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.isActiveAndEnabled && b is ILayoutController layout)
                {
                    // Every active layout controller is laid out on every frame here. Unity's
                    // layout rebuilder instead lays out only controllers that have been marked for
                    // rebuild.
                    layout.SetLayoutHorizontal();
                    layout.SetLayoutVertical();
                }
            }
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end)
            {
                Step();
            }
        }

        /// <summary>Destroys every object and scene and rewinds time, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            SceneManager.Reset();
            Time.time = 0;
            Time.frameCount = 0;
            AudioListener.volume = 1;
        }

        internal static void Awaken(Behaviour b)
        {
            if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.awoken && !b.isActiveAndEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.isActiveAndEnabled = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.isActiveAndEnabled)
            {
                b.isActiveAndEnabled = false;
                StopCoroutines(b);
                Send(b, "OnDisable");
            }
        }

        internal static void Cascade(GameObject go, bool active)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                if (active)
                {
                    Awaken(b);
                }
                else
                {
                    Disable(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Cascade(child.gameObject, active);
                }
            }
        }

        internal static void Send(Behaviour b, string message)
        {
            (Type, string) key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = key.Item1; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            try
            {
                method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            coroutines.ForEach(c => c.done |= c.owner == owner);
        }

        private static bool Waiting(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time < c.until;
                case Coroutine other: return !other.done;
                case AsyncOperation op: return !op.isDone;
                default: return c.frame == Time.frameCount;
            }
        }

        private static void Resume(Coroutine c)
        {
            c.done |= c.owner.destroyed;
            while (!c.done && !Waiting(c))
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                c.wait = more ? top.Current : null;
                c.frame = Time.frameCount;
                if (!more || c.wait is IEnumerator)
                {
                    if (more)
                    {
                        c.stack.Push((IEnumerator)c.wait);
                    }
                    else
                    {
                        c.stack.Pop();
                        c.done = c.stack.Count == 0;
                    }
                    c.wait = null;
                    c.frame = -1;
                }
                else if (c.wait is WaitForSeconds w)
                {
                    c.until = Time.time + w.seconds;
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// The frame time is the fixed step, unlike Unity, where deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime => Engine.step;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame = -1;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
