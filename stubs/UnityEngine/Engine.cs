// Stand-in for the Unity engine's player loop: the world of objects, frames, coroutines, time,
// keys and scene loads. Engine is the host's side of it (Unity's own player does this part).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static int? pendingScene;
        static bool inFrame;
        static bool building;

        internal static int frameCount;
        internal static double scaledTime;
        internal static int activeScene;

        /// <summary>
        /// Every object of the world, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// An empty world at time scale 1, with no scenes registered. PlayerPrefs are kept.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
                go.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            builders.Clear();
            pressed.Clear();
            down.Clear();
            pendingScene = null;
            activeScene = 0;
            Time.timeScale = 1;
        }

        public static void RegisterScene(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void Run(float seconds, float step)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
                Frame(step);
        }

        /// <summary>
        /// One frame: Awake and OnEnable, Start, Update, coroutines, LateUpdate, then a scene load
        /// asked for in the frame.
        /// </summary>
        public static void Frame(float step)
        {
            // Unlike Unity's loop, no FixedUpdate, OnGUI or physics step runs in a frame here.
            inFrame = true;
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            scaledTime += Time.deltaTime;
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();

            MonoBehaviour[] behaviours = objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
                Wake(behaviour);
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.awoken && !behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && Runs(behaviour))
                    Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.Ready)
                    coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && Runs(behaviour))
                    Call(behaviour, "LateUpdate");
            }
            down.Clear();
            inFrame = false;
            LoadPendingScene();
        }

        internal static bool KeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void Add(GameObject go)
        {
            go.built = !building;
            objects.Add(go);
        }

        internal static void Destroy(GameObject go)
        {
            for (int i = go.transform.childCount - 1; i >= 0; i--)
                Destroy(go.transform.GetChild(i).gameObject);
            go.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.owner.gameObject == go)
                    coroutine.done = true;
            }
        }

        internal static void LoadScene(int buildIndex)
        {
            pendingScene = buildIndex;
            // Outside a frame the load happens at once, unlike Unity, where LoadScene finishes
            // only in the next frame.
            if (!inFrame)
                LoadPendingScene();
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null)
                return;
            activeScene = pendingScene.Value;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.kept)
                    Destroy(go);
            }
            Console.WriteLine("[scene] build index " + activeScene + " loaded");
            if (builders.TryGetValue(activeScene, out Action build))
            {
                building = true;
                try
                {
                    build();
                }
                finally
                {
                    building = false;
                    foreach (GameObject go in objects)
                        go.built = true;
                }
            }
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Awake the first time the behaviour's object is active, OnEnable each time it becomes so.
        /// </summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.gameObject.activeInHierarchy || behaviour.destroyed)
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (!behaviour.live && Runs(behaviour))
            {
                behaviour.live = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go)
        {
            List<MonoBehaviour> below = new List<MonoBehaviour>();
            Collect(go, below);
            if (go.activeInHierarchy)
            {
                if (go.built)
                    below.ForEach(Wake);
                return;
            }
            // Deactivation sends no OnDisable here, unlike Unity, which calls it on each enabled
            // script going inactive.
            foreach (MonoBehaviour behaviour in below)
                behaviour.live = false;
            foreach (Coroutine coroutine in coroutines)
            {
                if (!coroutine.owner.gameObject.activeInHierarchy)
                    coroutine.done = true;
            }
        }

        static void Collect(GameObject go, List<MonoBehaviour> into)
        {
            into.AddRange(go.components.OfType<MonoBehaviour>());
            for (int i = 0; i < go.transform.childCount; i++)
                Collect(go.transform.GetChild(i).gameObject, into);
        }

        /// <summary>
        /// As Unity does, an exception in a script's message is written out and the frame goes on.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Console.WriteLine("[exception] " + behaviour.GetType().Name + "." + message + ": " + e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.WriteLine("[error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.owner == owner && coroutine.name == name)
                    coroutine.done = true;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool live;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        /// <summary>
        /// As in Unity, stops only the coroutines of this script that were started by that name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutine(this, methodName);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        int readyFrame;
        double readyTime;

        internal bool Ready
        {
            get { return !done && Engine.frameCount >= readyFrame && Engine.scaledTime >= readyTime - 1e-5; }
        }

        /// <summary>
        /// Runs to the next yield: null waits one frame, WaitForSeconds that much scaled time.
        /// </summary>
        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                    done = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("[exception] coroutine of " + owner.GetType().Name + ": " + e);
                done = true;
            }
            readyFrame = Engine.frameCount + 1;
            // Any yielded value but WaitForSeconds, a Coroutine included, waits one frame here,
            // unlike Unity, where yielding a started coroutine waits until it finishes.
            readyTime = routine.Current is WaitForSeconds wait ? Engine.scaledTime + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Only these four keys exist here, unlike Unity's full set, so parsing any other key name
    /// throws.
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape,
        Space,
        Return
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.KeyDown(key);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>
    /// A load destroys the scene's objects but those kept by DontDestroyOnLoad, then builds the
    /// scene that the host registered for that index; an index with none leaves an empty scene.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            // An index with no registered builder still loads, empty, unlike Unity, which logs an
            // error and loads nothing.
            Engine.LoadScene(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }
    }
}
