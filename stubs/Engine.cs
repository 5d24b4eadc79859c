// A stand-in for Unity, not Unity: the frame loop, scene loading, input, time and resources,
// written from how the game's scripts call them. Engine is the stand-in's own: the host drives it
// as Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static double time;
        internal static int sceneToLoad = -1;
        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        private static Action<int> buildScene;

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// Ends whatever scene is loaded, clears the input and loads scene 0 through buildScene.
        /// </summary>
        public static void Start(Action<int> sceneBuilder)
        {
            buildScene = sceneBuilder;
            Input.axes.Clear();
            Input.pressed.Clear();
            SceneManager.LoadScene(0);
            EndFrame();
        }

        public static void Press(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void Frame()
        {
            time += Step;
            Input.down = Input.pressed;
            Input.pressed = new HashSet<KeyCode>();
            // Start runs once, before the behaviour's first FixedUpdate and Update.
            foreach (string message in new[] { "Start", "FixedUpdate", "Update" })
            {
                bool starting = message == "Start";
                // FixedUpdate runs exactly once per Frame here; Unity may run it zero or several
                // times per frame, depending on elapsed time.
                foreach (MonoBehaviour behaviour in objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>()))
                {
                    if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy || behaviour.started == starting)
                    {
                        continue;
                    }
                    behaviour.started = true;
                    Call(behaviour, message);
                }
            }
            routines.RemoveAll(entry => entry.owner.destroyed);
            foreach (var entry in routines.ToArray())
            {
                if (time + 1e-6 >= entry.until)
                {
                    routines.Remove(entry);
                    Resume(entry.owner, entry.routine);
                }
            }
            EndFrame();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                double wait = routine.Current is WaitForSeconds pause ? pause.seconds : Step / 2;
                routines.Add((owner, routine, time + wait));
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            toDestroy.Add(gameObject);
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            Call(behaviour, "OnEnable");
        }

        /// <summary>
        /// Runs OnEnable or OnDisable on the object's behaviours and on those of its active
        /// children.
        /// </summary>
        internal static void SetEnabled(GameObject gameObject, bool enabled)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                if (enabled)
                {
                    Enable(behaviour);
                }
                else
                {
                    Call(behaviour, "OnDisable");
                }
            }
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                GameObject child = gameObject.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    SetEnabled(child, enabled);
                }
            }
        }

        internal static void Call(Component component, string methodName, object value = null)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        private static void EndFrame()
        {
            foreach (GameObject gameObject in toDestroy.ToArray())
            {
                DestroyNow(gameObject);
            }
            toDestroy.Clear();
            if (sceneToLoad < 0)
            {
                return;
            }
            int index = sceneToLoad;
            sceneToLoad = -1;
            foreach (GameObject gameObject in objects.ToArray())
            {
                DestroyNow(gameObject);
            }
            Console.WriteLine("scene " + index);
            loading = true;
            buildScene(index);
            loading = false;
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                    {
                        Enable(behaviour);
                    }
                }
            }
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            if (gameObject.activeInHierarchy)
            {
                SetEnabled(gameObject, false);
            }
            gameObject.transform.parent = null;
            Remove(gameObject);
        }

        private static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Remove(gameObject.transform.GetChild(i).gameObject);
            }
        }
    }

    public enum KeyCode
    {
        None = 0,
        Tab = 9,
        E = 101
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// True only in the frame in which the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static float GetAxisRaw(string axisName)
        {
            // An axis never set reads as 0 here; Unity throws for an axis name that is not set up
            // in its input settings.
            axes.TryGetValue(axisName, out float value);
            return value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly Step here; Unity measures deltaTime from real frame time.
        /// </summary>
        public static float deltaTime => Engine.Step;
        public static float fixedDeltaTime => Engine.Step;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // Only raises quitting; Unity's player also shuts down.
            quitting?.Invoke();
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Reads Resources/NAME.json beside the assemblies into a new T the first time; later loads
        /// give the same object.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                asset = File.Exists(file) ? JsonSerializer.Deserialize<T>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true }) : null;
                loaded[path] = asset;
            }
            return asset as T;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame the scene's objects are destroyed and the host builds the scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}
