// Stand-in for the Unity engine's player loop: Start, Update, LateUpdate, FixedUpdate, coroutines and timed calls,
// with Time moved by a fixed step each frame. The start (stubs/UnityPlayer) and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 30f;
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<(float at, Action action, object owner, string name)> timers = new List<(float, Action, object, string)>();
        static int frame;

        /// <summary>Builds a scene's root object holding that scene's script, as the scene would (set by the start).</summary>
        public static Func<string, GameObject> SceneBuilder;
        public static event Action<string> SceneLoaded;

        internal static void Register(Behaviour b) { behaviours.Add(b); }
        internal static Func<bool> NextFrame() { int f = frame; return () => frame > f; }

        internal static void Later(float delay, Action action, object owner = null, string name = null) { timers.Add((Time.time + delay, action, owner, name)); }
        internal static void Cancel(object owner, string name) { timers.RemoveAll(t => t.owner == owner && (name == null || t.name == name)); }
        internal static bool IsPending(object owner, string name) { return timers.Any(t => t.owner == owner && (name == null || t.name == name)); }

        static IEnumerable<Behaviour> Live()
        {
            behaviours.RemoveAll(b => b.destroyed);
            return behaviours.Where(b => b.isActiveAndEnabled && b.awoken).ToList();
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            foreach (Behaviour b in Live()) if (!b.started && b.isActiveAndEnabled) { b.started = true; Guard(() => Messages.Invoke(b, "Start")); }
            Time.Advance(Step);
            frame++;
            foreach (Behaviour b in Live()) if (b.isActiveAndEnabled) Guard(() => Messages.Invoke(b, "FixedUpdate"));
            Input.BeginFrame();
            foreach (Behaviour b in Live()) if (b.isActiveAndEnabled && b.started) Guard(() => Messages.Invoke(b, "Update"));
            foreach (var t in timers.Where(t => t.at <= Time.time).ToList()) { timers.Remove(t); Guard(t.action); }
            foreach (MonoBehaviour mb in Live().OfType<MonoBehaviour>()) foreach (Coroutine c in mb.routines.ToList()) Guard(() => { try { c.Step(); } catch { c.Stop(); throw; } });
            foreach (Behaviour b in Live()) if (b.isActiveAndEnabled && b.started) Guard(() => Messages.Invoke(b, "LateUpdate"));
            GUI.BeginPass();
            try { foreach (Behaviour b in Live()) if (b.isActiveAndEnabled && Messages.Has(b, "OnGUI")) Guard(() => Messages.Invoke(b, "OnGUI")); }
            finally { GUI.EndPass(); }
            Input.EndFrame();
            Application.RunPendingLoad();
        }

        // As in Unity, a script's exception is logged and the frame goes on with the others.
        static void Guard(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>True while something waits on the network or a scene load.</summary>
        public static bool Busy { get { return Requesting || Application.LoadPending; } }
        /// <summary>True while a request is out on the network.</summary>
        public static bool Requesting { get { return WWW.Pending > 0; } }

        /// <summary>Drops the loaded scene's objects and builds the named one (Application.LoadLevel).</summary>
        internal static void LoadScene(string name)
        {
            GameObject.UnloadScene();
            Application.loadedLevelName = name;
            Time.LevelLoaded();
            SceneBuilder?.Invoke(name);
            SceneLoaded?.Invoke(name);
        }

        /// <summary>A scene object built as a prefab is (DESIGN's prefab lines), its fields set before its scripts wake.</summary>
        public static GameObject BuildObject(string name, params string[] lines)
        {
            GameObject template = Resources.BuildPrefab(name, lines);
            GameObject made = (GameObject)Object.Instantiate(template);
            template.DestroyTree();
            return made;
        }

        /// <summary>Forgets every object and timer (for a fresh start).</summary>
        public static void Reset()
        {
            foreach (GameObject r in GameObject.Roots()) r.DestroyTree();
            behaviours.Clear(); timers.Clear();
            Time.Reset();
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        static float levelLoadedAt;
        public static float timeSinceLevelLoad { get { return time - levelLoadedAt; } }
        internal static void LevelLoaded() { levelLoadedAt = time; }
        public static float fixedDeltaTime { get; set; } = Engine.Step;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float step)
        {
            unscaledDeltaTime = step; unscaledTime += step;
            deltaTime = step * timeScale; time += deltaTime;
            frameCount++;
        }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadedAt = 0; frameCount = 0; timeScale = 1f; }
    }
}
