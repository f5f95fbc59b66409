// Stand-in for the Unity engine: the running world (frames, coroutines, destroys, level loads,
// contacts) with what the host needs to drive it, and the engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(GameObject target, double at)> destroys = new List<(GameObject, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, double at)> coroutines = new List<(MonoBehaviour, IEnumerator, int, double)>();
        internal static double time;
        internal static string levelToLoad, loadedLevel;
        static int frame;

        public static bool QuitCalled { get; internal set; }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        public static void AddResource(string path, GameObject original) { resources[path] = Prefab(original); }

        // Takes the object and its children out of the running scene: no messages, no lookups, no unload.
        public static GameObject Prefab(GameObject original)
        {
            foreach (GameObject go in original.Hierarchy()) objects.Remove(go);
            return original;
        }

        public static void Hold(KeyCode key, bool down)
        {
            if (down) held.Add(key); else held.Remove(key);
        }

        // Runs one frame; true when a level was loaded at its end.
        public static bool Frame(float step)
        {
            Time.deltaTime = step;
            time += step;
            frame++;
            // Bodies move once per frame by the frame's step, before any Update runs; Unity steps
            // physics on its own fixed timestep.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) body.Step(step);
            foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy || behaviour.destroyed) continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                behaviour.Send("Update");
            }
            // Coroutines are dropped only when their owner is destroyed. One whose object is
            // deactivated still resumes here, while Unity stops it.
            foreach (var c in coroutines.Where(c => c.owner.destroyed || c.frame <= frame && time >= c.at - 1e-6).ToList())
            {
                coroutines.Remove(c);
                if (!c.owner.destroyed) Resume(c.owner, c.routine);
            }
            bool loaded = levelToLoad != null;
            if (loaded)
            {
                foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Remove(go);
                loadedLevel = levelToLoad;
                levelToLoad = null;
                scenes[loadedLevel]();
            }
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                Remove(d.target);
            }
            return loaded;
        }

        // The objects touch: both sides get OnTriggerEnter2D when either collider is a trigger, else OnCollisionEnter2D.
        public static void Touch(GameObject a, GameObject b)
        {
            // No Rigidbody2D is needed here; in Unity, two colliders raise these messages only
            // when at least one of them has a Rigidbody2D.
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy
                || ignored.Contains((ca, cb)) || ignored.Contains((cb, ca))) return;
            if (cb.isTrigger && !ca.isTrigger)
            {
                // The trigger's own object hears of the entry first.
                Touch(b, a);
                return;
            }
            List<MonoBehaviour> onA = a.components.OfType<MonoBehaviour>().ToList(), onB = b.components.OfType<MonoBehaviour>().ToList();
            bool trigger = ca.isTrigger || cb.isTrigger;
            foreach (MonoBehaviour behaviour in onA)
                behaviour.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? cb : new Collision2D { gameObject = b });
            foreach (MonoBehaviour behaviour in onB)
                behaviour.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? ca : new Collision2D { gameObject = a });
        }

        // Empties the whole world: every object is destroyed and nothing is registered.
        public static void Clear()
        {
            foreach (GameObject go in objects.ToList()) Remove(go);
            resources.Clear();
            scenes.Clear();
            destroys.Clear();
            coroutines.Clear();
            ignored.Clear();
            held.Clear();
            time = 0;
            frame = 0;
            levelToLoad = loadedLevel = null;
            QuitCalled = false;
            Advertisement.readyAt = 0;
        }

        internal static void Destroy(GameObject target, float t) { destroys.Add((target, time + t)); }

        /// <summary>
        /// No OnDestroy message is sent to the removed behaviours, unlike Unity.
        /// </summary>
        static void Remove(GameObject target)
        {
            target.transform.parent = null;
            foreach (GameObject go in target.Hierarchy().ToList())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) { Resume(owner, routine); }

        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, frame + 1, routine.Current is WaitForSeconds wait ? time + wait.seconds : 0));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)World.time; } }
    }

    public enum KeyCode { Escape, Mouse0 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return World.held.Contains(key); }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BirdGame");

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static string loadedLevelName { get { return World.loadedLevel; } }

        public static void LoadLevel(string name) { World.levelToLoad = name; }

        public static void Quit() { World.QuitCalled = true; }
    }

    public static class Resources
    {
        /// <summary>
        /// A path with no resource throws KeyNotFoundException here; Unity's Resources.Load returns
        /// null.
        /// </summary>
        public static Object Load(string path) { return World.resources[path]; }
    }

    public static class Physics2D
    {
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            if (ignore) World.ignored.Add((a, b)); else World.ignored.Remove((a, b));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) { return generator.Next(min, max); }
    }
}
