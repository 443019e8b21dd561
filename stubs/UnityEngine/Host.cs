// Stand-in for the Unity engine, not Unity itself: the host's side of it. A host (play/, or a
// test) registers a builder for each scene, loads scenes, steps frames with their deltaTime and the
// keys that went down, and clicks objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly HashSet<string> keys = new HashSet<string>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static bool building;
        internal static float time;

        public static void Register(string scene, Action build)
        {
            builders[scene] = build;
        }

        /// <summary>Forgets every object, Invoke, key and scene, as a new run of the engine.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            doomed.Clear();
            keys.Clear();
            touching.Clear();
            pendingScene = null;
            activeScene = "";
            time = 0;
        }

        /// <summary>
        /// Destroys every object not given to DontDestroyOnLoad, builds the scene, then sends Awake to
        /// its behaviours, so that the fields the scene sets are already set.
        /// </summary>
        public static void Load(string scene)
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Remove(root);
            building = true;
            try
            {
                builders[scene]();
            }
            finally
            {
                building = false;
            }
            activeScene = scene;
            foreach (MonoBehaviour behaviour in Live()) Awake(behaviour);
        }

        /// <summary>
        /// One frame, in Unity's order: pending Starts, physics (OnTriggerEnter2D), Update, the
        /// Invokes that are due, pending Destroys, then a pending scene load.
        /// </summary>
        public static void Frame(float deltaTime, params object[] keysDown)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            keys.Clear();
            keys.UnionWith(keysDown.Select(k => k.ToString()));
            foreach (MonoBehaviour behaviour in Live().Where(b => b.enabled && !b.started))
            {
                Awake(behaviour);
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Physics();
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
            }
            foreach (var call in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList())
            {
                if (invokes.Remove(call)) Send(call.target, call.method);
            }
            while (doomed.Count > 0)
            {
                GameObject obj = doomed[0];
                doomed.RemoveAt(0);
                Remove(obj);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        /// <summary>A click on an active object: OnMouseDown on its behaviours, and its Button's onClick.</summary>
        public static void Click(GameObject obj)
        {
            if (!obj.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, "OnMouseDown");
            UI.Button button = obj.GetComponent<UI.Button>();
            if (button == null || !button.enabled) return;
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        static List<MonoBehaviour> Live()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// OnTriggerEnter2D for every pair of enabled 1×1 box colliders that overlap now and did not
        /// the frame before, skipping a collider that an earlier message of this frame switched off.
        /// </summary>
        static void Physics()
        {
            BoxCollider2D[] colliders = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    if (Math.Abs(pa.x - pb.x) >= 1 || Math.Abs(pa.y - pb.y) >= 1 || !a.enabled || !b.enabled) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, "OnTriggerEnter2D", a);
                }
            }
            touching = now;
        }

        /// <summary>Sends a message found by name; what the script throws is logged and the frame goes on.</summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        static void Remove(GameObject obj)
        {
            foreach (Transform child in obj.transform.children.ToList()) Remove(child.gameObject);
            obj.destroyed = true;
            objects.Remove(obj);
            invokes.RemoveAll(i => i.target.gameObject == obj);
        }
    }
}
