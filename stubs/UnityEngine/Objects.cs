// Stand-in for the Unity engine (the host of 005's scripts, not rebuilt here): the objects,
// components, input and player services the scripts use. Nothing is drawn. The host that runs
// the scripts sets Input and Screen, and calls StandInHost.RunFrame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static implicit operator bool(Object o) { return (object)o != null; }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            // This takes only the first T on each object and includes inactive objects, while
            // Unity returns every matching component and by default skips those on inactive
            // objects.
            return GameObject.All().Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
        }
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            tag = "Untagged";
            activeSelf = true;
            transform = AddComponent<Transform>();
            lock (all)
                all.Add(this);
        }

        public Transform transform { get; private set; }
        public string tag { get; set; }
        public bool activeSelf { get; private set; }

        /// <summary>
        /// Only stores the flag: unlike Unity, no OnEnable or OnDisable runs, and Find and
        /// FindGameObjectsWithTag still return the object.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, no Awake or OnEnable is called on the new component.
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal static GameObject[] All()
        {
            lock (all)
                return all.ToArray();
        }

        /// <summary>Finds by name, or by a path such as "Canvas/Status/StatusLog" from a root object.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            GameObject[] objects = All();
            if (parts.Length == 1)
                return objects.FirstOrDefault(o => o.name == name);
            Transform found = objects.Where(o => o.transform.parent == null && o.name == parts[0]).Select(o => o.transform).FirstOrDefault();
            for (int i = 1; found != null && i < parts.Length; i++)
                found = found.Cast<Transform>().FirstOrDefault(t => t.name == parts[i]);
            return found == null ? null : found.gameObject;
        }

        /// <summary>Calls the method of that name, if any, on every component of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                try
                {
                    // A method missing on every component is ignored here, while Unity's default
                    // RequireReceiver option logs an error.
                    if (method != null)
                        method.Invoke(component, null);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return All().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            // The name is copied once, so renaming the object later leaves it stale, whereas
            // Unity's Component.name always reads and writes the object's own name.
            internal set { owner = value; name = value.name; }
        }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    /// <summary>Position and rotation in a parent chain (no scale).</summary>
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>Keeps the local pose, as SetParent(parent, false) does.</summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return StandInHost.StartCoroutine(routine); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        /// <summary>The enabled camera on the object tagged "MainCamera".</summary>
        public static Camera main
        {
            // Any Camera on a tagged object qualifies, enabled or not, unlike Unity, which
            // considers only enabled cameras.
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>Pixels from the bottom left of the screen; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360) / p.z;
            return new Vector3(Screen.width / 2f + p.x * scale, Screen.height / 2f + p.y * scale, p.z);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        /// <summary>This renderer's own material instances.</summary>
        public Material[] materials { get; set; } = new Material[0];
    }

    public class MeshRenderer : Renderer { }

    public class AnimationClip : Object { }

    public class ScriptableObject : Object { }

    public class Texture2D : Object { }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[Log] " + message); }
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>This frame's input, as the host sets it.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly bool[] mouseHeld = new bool[3];
        public static readonly bool[] mouseDown = new bool[3];
        public static readonly bool[] mouseUp = new bool[3];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set gives 0 here, while Unity throws an ArgumentException for
            // an axis that is not set up.
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void Quit() { StandInHost.QuitRequested = true; }
    }

    /// <summary>
    /// The player loop's part that the host drives: work posted for the main thread and running
    /// coroutines, both run by RunFrame, once a frame, on the host's thread.
    /// </summary>
    public static class StandInHost
    {
        static readonly Queue<Action> pending = new Queue<Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static bool QuitRequested { get; set; }

        public static void Post(Action work)
        {
            lock (pending)
                pending.Enqueue(work);
        }

        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            if (routine.MoveNext())
                coroutines.Add(coroutine);
            return coroutine;
        }

        public static void RunFrame()
        {
            Action[] work;
            lock (pending)
            {
                work = pending.ToArray();
                pending.Clear();
            }
            foreach (Action action in work)
                action();
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                // Only an unfinished AsyncOperation holds a coroutine back, and a yielded
                // Coroutine does not, whereas Unity waits until the nested coroutine ends.
                var operation = coroutine.routine.Current as AsyncOperation;
                if (operation != null && !operation.isDone)
                    continue;
                if (!coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            }
        }
    }
}
