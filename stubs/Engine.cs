// Stand-in for Unity's player loop and scene loading. The host registers a builder for each scene
// and its Resources assets, then runs frames of 1/50 s; the scripts are called as Unity calls them.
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
        /// <summary>
        /// Update always gets this fixed step times Time.timeScale here, whereas in Unity deltaTime
        /// follows the real frame rate.
        /// </summary>
        public const float frameTime = 0.02f;
        public static bool quitting;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(Object target, float time)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<GameObject> created;
        static float clock, fixedClock;
        static bool tapPending;
        internal static int? pending;
        internal static Scene active;

        /// <summary>The active objects of the scene, in the order they were made.</summary>
        public static List<GameObject> Objects => scene.Where(g => g.activeInHierarchy).ToList();

        public static void AddScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);
        internal static int IndexOf(string name) => scenes.First(s => s.Value.name == name).Key;

        public static void AddResource(string path, Object asset)
        {
            Resources.assets[path] = asset;
            if (asset is GameObject prefab) Prefab(prefab);
        }

        /// <summary>Keeps an object and its children out of the scene, as a prefab asset is.</summary>
        public static void Prefab(GameObject prefab)
        {
            foreach (GameObject g in Tree(prefab))
            {
                g.inScene = false;
                scene.Remove(g);
            }
        }

        public static void Tap() => tapPending = true;

        public static void Run(float seconds)
        {
            for (int i = 0; i < MathF.Round(seconds / frameTime) && !quitting; i++) Frame();
        }

        public static void Frame()
        {
            Input.tapped = tapPending;
            tapPending = false;
            foreach (MonoBehaviour b in Behaviours(false)) Start(b);
            if (Time.timeScale > 0)
            {
                for (fixedClock += frameTime * Time.timeScale; fixedClock > frameTime - 1e-4f; fixedClock -= frameTime)
                {
                    Time.deltaTime = frameTime;
                    foreach (MonoBehaviour b in Behaviours(true)) Call(b, "FixedUpdate");
                    Physics2D.Step(frameTime);
                }
            }
            Time.deltaTime = frameTime * Time.timeScale;
            clock += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours(true)) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                // Each coroutine is advanced once a frame, whatever it yields. Unity waits on a
                // yielded WaitForSeconds or similar before resuming; this stub never looks at the
                // yielded value.
                if (!r.owner || !r.owner.gameObject.activeInHierarchy || !Guard(r.routine.MoveNext)) routines.Remove(r);
            }
            if (pending.HasValue) Load(pending.Value);
            foreach (var d in doomed.Where(d => d.time <= clock).ToList())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
            Input.tapped = false;
        }

        /// <summary>For tests: clears the scene, the stored preferences and the global settings.</summary>
        public static void Reset()
        {
            foreach (GameObject g in scene.ToList()) Kill(g);
            routines.Clear();
            doomed.Clear();
            PlayerPrefs.DeleteAll();
            Gizmos.drawn.Clear();
            Time.timeScale = AudioListener.volume = 1;
            clock = fixedClock = 0;
            Physics2D.touching.Clear();
            pending = null;
            quitting = tapPending = false;
        }

        /// <summary>Sends a message to every script on the object, as trigger messages are sent.</summary>
        public static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Call(b, message, args);
        }

        internal static void Enter(GameObject g)
        {
            g.inScene = true;
            scene.Add(g);
            created?.Add(g);
        }

        // Awake runs once an object is in the scene and active, and not before its scene is built.
        internal static void Awaken(GameObject g)
        {
            if (created != null || !g.inScene || !g.activeInHierarchy) return;
            foreach (GameObject o in Tree(g).Where(o => o.activeInHierarchy))
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        static void Build(Action make)
        {
            created = new List<GameObject>();
            make();
            List<GameObject> made = created;
            created = null;
            foreach (GameObject g in made) Awaken(g);
        }

        static void Load(int buildIndex)
        {
            pending = null;
            foreach (GameObject g in scene.Where(g => g.transform.parent is null && !g.kept).ToList()) Kill(g);
            active = new Scene { name = scenes[buildIndex].name, buildIndex = buildIndex };
            Time.timeSinceLevelLoad = 0;
            Build(scenes[buildIndex].build);
        }

        internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = Copy(original, null, map);
                if (position.HasValue)
                {
                    copy.transform.position = position.Value;
                    copy.transform.rotation = rotation;
                }
                // References inside the copy point at the copy, as Unity's serializer does.
                foreach (Component c in map.Values.OfType<Component>())
                {
                    foreach (FieldInfo f in Fields(c.GetType()))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    }
                }
            });
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent is null ? original.name + "(Clone)" : original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localAngle = original.transform.localAngle;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1)) map[c] = copy.Attach(Duplicate(c));
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // A script gets a fresh instance with its public and [SerializeField] fields copied.
        static Component Duplicate(Component c)
        {
            if (!(c is MonoBehaviour)) return (Component)c.Copy();
            var d = (Component)Activator.CreateInstance(c.GetType());
            // Values are assigned as they are, so a list or other serializable class object is
            // shared between original and copy, whereas Unity's Instantiate gives the copy its
            // own. Public fields marked NonSerialized are also copied here, unlike in Unity.
            foreach (FieldInfo f in Fields(c.GetType()).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                f.SetValue(d, f.GetValue(c));
            return d;
        }

        static IEnumerable<FieldInfo> Fields(Type t) => t == typeof(Object) ? Enumerable.Empty<FieldInfo>() :
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Concat(Fields(t.BaseType));

        internal static void Destroy(Object target, float t)
        {
            if (target) doomed.Add((target, clock + t));
        }

        static void Kill(Object target)
        {
            if (target is Component c && !(target is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (target as GameObject) ?? ((Component)target).gameObject;
            if (g.destroyed) return;
            g.transform.parent?.children.Remove(g.transform);
            // Destroyed objects get no OnDisable or OnDestroy call here, unlike in Unity.
            foreach (GameObject o in Tree(g))
            {
                o.destroyed = true;
                o.components.ForEach(k => k.destroyed = true);
                scene.Remove(o);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        static List<MonoBehaviour> Behaviours(bool started) =>
            Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.started == started).ToList();

        static void Start(MonoBehaviour b)
        {
            if (!b || !b.gameObject.activeInHierarchy) return;
            b.started = true;
            Call(b, "Start");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Guard(routine.MoveNext)) routines.Add((owner, routine));
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            if (!b || !b.gameObject.activeInHierarchy) return;
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
                methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : args) != null);
        }

        // An exception from a script is printed and the frame goes on, as Unity logs it.
        static bool Guard(Func<bool> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Exception x = e is TargetInvocationException ? e.InnerException : e;
                Console.Error.WriteLine($"{x.GetType().Name}: {x.Message}\n  {x.StackTrace?.Split('\n')[0].Trim()}");
                return false;
            }
        }
    }
}
