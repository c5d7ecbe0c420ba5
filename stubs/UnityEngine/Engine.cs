// Stand-in for the Unity engine, not Unity's code: MonoBehaviour messages, coroutines, time,
// input, scene loading and the frame loop. Engine, Input.Hold, Input.Click and
// SceneManager.AddScene are the stand-in's own calls for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int frameCount { get; private set; }

        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();

        // Destroys every object and builds the scene at once, for the host's start.
        public static void Start(string scene)
        {
            Application.hasQuit = false;
            SceneManager.LoadScene(scene);
            SceneManager.LoadPending();
        }

        // One frame: Start and Update, then coroutines, collisions, mouse-over, destroys and any
        // scene load.
        public static void RunFrame(float dt)
        {
            frameCount++;
            Time.Advance(dt);
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                behaviour.StepCoroutines();
            }
            Physics.Step();
            Camera cam = Camera.main;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.MaxValue))
            {
                foreach (Component component in hit.collider.gameObject.components.ToArray())
                {
                    (component as MonoBehaviour)?.Send("OnMouseOver");
                }
            }
            foreach (GameObject go in pendingDestroy.ToArray())
            {
                DestroyNow(go);
            }
            pendingDestroy.Clear();
            Input.EndFrame();
            SceneManager.LoadPending();
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            go.destroyed = true;
            go.transform.parent = null;
            GameObject.all.Remove(go);
        }

        internal static void Report(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken;
        internal bool started;
        readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (alive && coroutine.Ready())
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Calls the message method by name, private or public, as Unity does; an exception is
        // printed and the frame goes on.
        internal void Send(string message, params object[] args)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }
            if (method == null || !alive)
            {
                return;
            }
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e.InnerException);
            }
        }
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        object waitingFor;
        int stepFrame;
        float stepTime;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        // null or a number waits a frame; WaitForSeconds waits scaled time; AsyncOperation waits
        // until it is done.
        internal bool Ready()
        {
            if (done || Engine.frameCount <= stepFrame)
            {
                return false;
            }
            // A yielded Coroutine, like any other object, resumes after one frame here, unlike
            // Unity, which waits until the yielded Coroutine has finished.
            return waitingFor switch
            {
                WaitForSeconds wait => Time.time - stepTime >= wait.seconds,
                AsyncOperation operation => operation.isDone,
                _ => true,
            };
        }

        internal void Step()
        {
            stepFrame = Engine.frameCount;
            stepTime = Time.time;
            try
            {
                done = !routine.MoveNext();
                waitingFor = done ? null : routine.Current;
            }
            catch (Exception e)
            {
                done = true;
                Engine.Report(e);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    /// <summary>
    /// Only these keys exist in this stub, numbered 0 to 7 in order, unlike Unity's KeyCode, where
    /// for example Escape is 27, Space is 32 and A is 97.
    /// </summary>
    public enum KeyCode
    {
        None,
        Space,
        Escape,
        A,
        D,
        S,
        V,
        W,
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool mouseDown;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// Only button 0 can ever read as pressed in this stub; Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        // Holds these keys from the next frame on; those not held before go down on it.
        public static void Hold(params KeyCode[] keys)
        {
            down = new HashSet<KeyCode>(keys.Except(held));
            held = new HashSet<KeyCode>(keys);
        }

        // Moves the mouse to a screen pixel and presses the left button for the next frame.
        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y);
            mouseDown = true;
        }

        internal static void EndFrame()
        {
            down.Clear();
            mouseDown = false;
        }
    }

    public static class Application
    {
        public static bool hasQuit { get; internal set; }

        /// <summary>
        /// Prints a line and sets hasQuit for the host's loop, unlike a Unity player, where Quit
        /// closes the application.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("application quit");
            hasQuit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int active = -1;
        static int pending = -1;
        static AsyncOperation pendingOperation;

        // Registers a scene's builder in build order.
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active, name = active < 0 ? "" : scenes[active].name };

        public static void LoadScene(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded");
                return;
            }
            pending = buildIndex;
        }

        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build");
                return;
            }
            LoadScene(index);
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            LoadScene(name);
            // The operation completes at the end of this same frame, when LoadPending builds the
            // scene; in Unity an async load may take several frames.
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        // At the end of the frame: every object is destroyed, then the scene's builder runs.
        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            // Every object is destroyed here, unlike Unity, which keeps objects marked with
            // DontDestroyOnLoad across a load.
            foreach (GameObject go in GameObject.all.ToArray())
            {
                Engine.DestroyNow(go);
            }
            active = pending;
            pending = -1;
            if (pendingOperation != null)
            {
                pendingOperation.isDone = true;
                pendingOperation = null;
            }
            scenes[active].build();
        }
    }
}
