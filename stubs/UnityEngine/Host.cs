// Stand-in for Unity, written for this project: the engine's player loop. The host side (scenes,
// prefabs, one frame at a time) is what the start calls; the rest runs the scripts as Unity would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Host
    {
        internal const float FrameTime = 1f / 60f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static Scene activeScene;
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int? pendingScene;
        static bool building;
        static double clock;

        /// <summary>Registers a scene: its build index, its name and the code that builds it.</summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        /// <summary>Makes a new GameObject an asset: never updated or found, only cloned.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            go.asset = true;
            return go;
        }

        /// <summary>Runs one frame of 1/60 s, scaled by Time.timeScale.</summary>
        public static void Frame()
        {
            // Unlike Unity, where deltaTime is the measured length of the last frame, every frame
            // here lasts exactly 1/60 s times Time.timeScale.
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            CrossPlatformInputManager.NextFrame();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            if (Time.timeScale > 0f)
            {
                // Unity calls FixedUpdate zero or more times per frame on a fixed step of its own.
                // Here it runs exactly once per frame, and physics advances by the frame's scaled
                // deltaTime.
                Send("FixedUpdate");
                Physics2D.Step(objects.Where(g => g.active).ToList(), Time.deltaTime, ref touching);
            }
            Send("Update");
            foreach (var i in invokes.Where(i => i.due <= clock).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (!i.target.Gone)
                {
                    Call(i.target, i.method);
                }
            }
            foreach (Animator a in objects.Where(g => g.active).Select(g => g.GetComponent<Animator>()).Where(a => a != null).ToList())
            {
                a.Tick(Time.deltaTime);
            }
            Send("LateUpdate");
            List<GameObject> due;
            while ((due = destroys.Where(d => d.due <= clock).Select(d => d.target).ToList()).Count > 0)
            {
                destroys.RemoveAll(d => d.due <= clock);
                due.ForEach(DestroyNow);
            }
            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                activeScene.isLoaded = false;
                objects.ToList().ForEach(DestroyNow);
                objects.Clear();
                invokes.Clear();
                destroys.Clear();
                touching.Clear();
                activeScene = new Scene { buildIndex = index, name = scenes[index].name, isLoaded = true };
                building = true;
                scenes[index].build();
                building = false;
                objects.ToList().ForEach(Wake);
            }
        }

        internal static void LoadLater(int buildIndex) => pendingScene = buildIndex;

        internal static void LoadLater(string name) => pendingScene = scenes.First(s => s.Value.name == name).Key;

        static List<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Alive(MonoBehaviour b) => b.enabled && b.gameObject.active && !b.Gone;

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Alive(b))
                {
                    Call(b, message);
                }
            }
        }

        /// <summary>Calls a method by name, private ones too, as Unity calls messages and events.</summary>
        internal static void Call(MonoBehaviour target, string name, params object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                }
                methods[key] = m;
            }
            try
            {
                m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs a script's exception and goes on with the next script.
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>Awake, once, for each behaviour of an active scene object, unless a scene is being built.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || go.asset || !go.active || go.destroyed)
            {
                return;
            }
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void InvokeLater(MonoBehaviour target, string method, float time)
        {
            invokes.Add((target, method, clock + time));
        }

        internal static void DestroyLater(GameObject go, float time)
        {
            destroys.Add((go, clock + time));
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            go.destroyed = true;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
            {
                Call(b, "OnDestroy");
            }
            objects.Remove(go);
        }

        /// <summary>
        /// Copies a GameObject with all its components, each with its own state; references to the
        /// original or its components point at the copy's, and arrays are copied.
        /// </summary>
        internal static GameObject Clone(GameObject original, out Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.components.Clear();
            map = new Dictionary<object, object> { [original] = copy };
            foreach (Component c in original.components)
            {
                Component cc = c.Copy();
                copy.components.Add(cc);
                map[c] = cc;
            }
            copy.transform = (Transform)map[original.transform];
            foreach (Component cc in copy.components)
            {
                for (Type t = cc.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(cc);
                        if (v is Array array)
                        {
                            Array a = (Array)array.Clone();
                            for (int i = 0; i < a.Length; i++)
                            {
                                if (a.GetValue(i) is object e && map.TryGetValue(e, out object mapped))
                                {
                                    a.SetValue(mapped, i);
                                }
                            }
                            f.SetValue(cc, a);
                        }
                        else if (v != null && map.TryGetValue(v, out object mapped))
                        {
                            f.SetValue(cc, mapped);
                        }
                    }
                }
            }
            return copy;
        }
    }
}
