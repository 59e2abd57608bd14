// Stand-in for the Unity engine's player loop. Engine is the host side that the start and the
// tests drive: it creates prefabs, steps frames on game time, loads scenes from registered builders,
// and keeps the project's layers and the objects registered as resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> assets = new List<Object>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static int frameCount;

        /// <summary>
        /// Layer numbers by name, as the project's settings define them.
        /// </summary>
        public static readonly Dictionary<string, int> Layers = new Dictionary<string, int>();

        public static string ActiveScene { get; private set; } = "";

        internal class PendingInvoke
        {
            public MonoBehaviour Target;
            public string Method;
            public float Due;
        }

        //-----Host-----
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        /// <summary>
        /// An object that lives outside every scene; its scripts wake only in its clones.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            MarkAsset(go);
            return go;
        }

        /// <summary>
        /// Scene objects that are not destroyed, roots first in creation order.
        /// </summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.destroyed && !go.isAsset).ToArray();
        }

        /// <summary>
        /// Steps frames of the given real time until the seconds have passed.
        /// </summary>
        public static void Wait(float seconds, float frame = 0.02f)
        {
            for (int i = 0; i < Math.Round(seconds / frame); i++)
            {
                Step(frame);
            }
        }

        public static void Step(float frame)
        {
            frameCount++;
            Time.deltaTime = frame * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            Physics.Step();
            foreach (MonoBehaviour mb in Scripts())
            {
                if (mb.started && mb.enabled && mb.owner.live && !mb.destroyed)
                {
                    Call(mb, "Update");
                }
            }
            foreach (PendingInvoke invoke in invokes.Where(i => i.Due <= Time.time).OrderBy(i => i.Due).ToArray())
            {
                invokes.Remove(invoke);
                if (invoke.Target != null)
                {
                    Call(invoke.Target, invoke.Method);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                Advance(c);
            }
            foreach (Object o in pendingDestroy.ToArray())
            {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
            if (pendingScene != null)
            {
                LoadPendingScene();
            }
        }

        /// <summary>
        /// Destroys every object, persistent ones and prefabs too, and sets the clock back.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            foreach (Object o in assets)
            {
                o.destroyed = true;
            }
            assets.Clear();
            invokes.Clear();
            coroutines.Clear();
            resources.Clear();
            scenes.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            ActiveScene = "";
            Time.time = 0f;
            Time.timeScale = 1f;
        }

        //-----Scenes-----
        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.persistent))
            {
                DestroyNow(go);
            }
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            ActiveScene = name;
            build();
        }

        //-----Lifecycle-----
        static IEnumerable<MonoBehaviour> Scripts()
        {
            return SceneObjects().Where(go => go.live).SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray()).ToArray();
        }

        static void RunStarts()
        {
            MonoBehaviour[] waiting;
            while ((waiting = Scripts().Where(m => !m.started && m.enabled && m.awoken).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour mb in waiting)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        internal static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            go.live = false;
            foreach (Transform child in go.transform)
            {
                MarkAsset(child.gameObject);
            }
        }

        /// <summary>
        /// Wakes and enables the scripts of objects that became active in the scene, and disables
        /// those of objects that stopped being so, parents before children.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            bool live = go.activeInHierarchy && !go.isAsset;
            if (live != go.live)
            {
                go.live = live;
                foreach (Component c in go.components.ToArray())
                {
                    if (!go.live)
                    {
                        if (c is MonoBehaviour mb && mb.awoken && mb.enabled)
                        {
                            Call(mb, "OnDisable");
                        }
                    }
                    else
                    {
                        Enable(c);
                    }
                }
            }
            foreach (Transform child in go.transform)
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Enable(Component c)
        {
            if (c is MonoBehaviour mb && !mb.destroyed && mb.owner.live)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
                if (mb.enabled && !mb.destroyed && mb.owner.live)
                {
                    Call(mb, "OnEnable");
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.owner.live)
                {
                    Call(mb, "OnDisable");
                }
                c.destroyed = true;
                c.owner.components.Remove(c);
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component comp in go.components.Skip(1).Reverse().ToArray())
                {
                    DestroyNow(comp);
                }
                go.transform.Link(null);
                go.transform.destroyed = true;
                objects.Remove(go);
                go.live = false;
            }
            obj.destroyed = true;
        }

        //-----Messages-----
        /// <summary>
        /// Calls a method found by name, private ones too. As in the engine, an exception in a
        /// script is logged and the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour target, string name, object argument = null)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>
        /// Runs a coroutine on to its next wait. A coroutine stops with its object.
        /// </summary>
        internal static void Advance(Coroutine c)
        {
            while (Time.time >= c.WaitUntil && frameCount >= c.WaitFrame)
            {
                if (c.Owner == null || !c.Owner.owner.live || c.Stack.Count == 0)
                {
                    coroutines.Remove(c);
                    return;
                }
                IEnumerator top = c.Stack.Peek();
                if (!top.MoveNext())
                {
                    c.Stack.Pop();
                    continue;
                }
                if (top.Current is WaitForSeconds wait)
                {
                    c.WaitUntil = Time.time + wait.Seconds;
                }
                else if (top.Current is IEnumerator nested)
                {
                    c.Stack.Push(nested);
                    continue;
                }
                else
                {
                    c.WaitFrame = frameCount + 1;
                }
                return;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// This stub always gives 0.02 and has no setter, unlike Unity, where fixedDeltaTime also
        /// defaults to 0.02 seconds but can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// PERSISTENT_DATA_PATH moves the save folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity builds this path from the platform and the player settings. This stub
                // takes the environment variable when it is set and otherwise uses a folder under
                // the local application data directory.
                return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BattleGame");
            }
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Here the value is "PC" until code sets it, unlike Unity, where deviceModel is read-only
        /// and reports the model of the running device.
        /// </summary>
        public static string deviceModel { get; set; } = "PC";
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return Engine.Layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
