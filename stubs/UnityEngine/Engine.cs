// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines and invokes on scaled
// time, scenes by build index, input, the platform and preferences. The host (example/) registers
// the scene builders, sets the platform and the keys held, and runs frames with Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static AsyncOperation loading;

        /// Set by Application.Quit: the host stops.
        public static bool quit;
        /// The current scene's objects, inactive ones too.
        public static IEnumerable<GameObject> Objects => objects;

        /// One frame of a 60-a-second loop: Awake/Start, Update, then coroutines and invokes.
        public static void Frame()
        {
            if (loading != null && loading.isDone) Load(loading.index);
            // A behaviour activated during another's Start starts in this same frame.
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.started && b.isActiveAndEnabled)
                    {
                        b.started = again = true;
                        Call(b, "Awake");
                        Call(b, "Start");
                    }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (Coroutine c in routines.ToArray()) c.Step();
            routines.RemoveAll(c => c.done);
            // An async load reports progress for a frame, then 0.9, then loads on the next frame.
            if (loading != null)
            {
                if (loading.progress < 0.9f) loading.progress = 0.9f;
                else loading.isDone = true;
            }
            Input.held.Clear();
        }

        internal static void Load(int index)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            loading = null;
            Application.loadedLevel = index;
            SceneManager.builders[index]();
        }

        /// Calls a message such as Start or Update; an exception is logged and play goes on.
        internal static void Call(MonoBehaviour b, string method)
        {
            try { b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// Runs the routine to its first yield at once.
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Begin(this, routine, false);
        public void StopCoroutine(IEnumerator routine) => Stop(c => c.routine == routine);
        public void StopAllCoroutines() => Stop(c => !c.invoke);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Coroutine.Begin(this, Repeat(methodName, time, repeatRate), true);
        public void CancelInvoke() => Stop(c => c.invoke);

        void Stop(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in Engine.routines)
                if (c.owner == this && which(c)) c.done = true;
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Call(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool invoke, done;
        float left;

        internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine, bool invoke)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, invoke = invoke };
            Engine.routines.Add(c);
            c.Next();
            return c;
        }

        void Next()
        {
            try
            {
                if (!routine.MoveNext()) done = true;
            }
            catch (Exception e)
            {
                done = true;
                Debug.Log(e);
            }
            if (routine.Current is WaitForSeconds wait) left = wait.seconds;
        }

        /// WaitForSeconds counts scaled time, so Time.timeScale 0 holds it.
        internal void Step()
        {
            if (done || owner.destroyed)
            {
                done = true;
                return;
            }
            if (routine.Current is WaitForSeconds && (Time.deltaTime <= 0 || (left -= Time.deltaTime) > 1e-4f)) return;
            if (routine.Current is AsyncOperation load && !load.isDone) return;
            Next();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal int index;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// A frame's scaled time: frames run at 60 a second.
        public static float deltaTime => timeScale / 60f;
    }

    public enum RuntimePlatform { Android = 11 }

    public enum KeyCode { Escape = 27 }

    public static class Application
    {
        public static int targetFrameRate;
        /// Set by the host.
        public static RuntimePlatform platform;
        public static int loadedLevel { get; internal set; }

        /// Destroys the current scene's objects and builds the scene of that build index.
        public static void LoadLevel(int index) => Engine.Load(index);
        public static AsyncOperation LoadLevelAsync(int index) => Engine.loading = new AsyncOperation { index = index };
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => Engine.quit = true;
    }

    public static class Input
    {
        /// The keys the host holds for the next frame.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    /// Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public class WWW
    {
        /// Spaces become "+", as in Unity.
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    /// Scenes by build index: the host registers a builder that makes each scene's objects.
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
    }
}
