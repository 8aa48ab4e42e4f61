// Plain stand-in for the Unity engine, which cannot run here: the engine's own part, which the game's
// scripts never call. A frame loop at a fixed step that the start and the tests drive, scenes built
// from code registered under their names, prefabs, copies, and setting a [SerializeField] field as
// loading a scene does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        internal static string pending;
        internal static int frame;
        internal static double time => frame * (double)step;
        internal static bool loading;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(GameObject go, double at)> destroys = new List<(GameObject, double)>();

        /// <summary>The active objects of the scene, roots and children.</summary>
        public static IEnumerable<GameObject> active => objects.Where(g => g.activeInHierarchy).ToList();

        /// <summary>
        /// Every call is one frame of exactly 0.02 s with exactly one FixedUpdate, unlike Unity,
        /// where the frame time varies and FixedUpdate may run zero or several times a frame.
        /// </summary>
        public static void Step()
        {
            frame++;
            Input.Next();
            foreach (var b in behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            send("FixedUpdate");
            Physics.Step();
            send("Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame < frame && time >= c.resumeAt - 1e-9) Advance(c);
            }
            send("LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= time + 1e-9).ToList())
            {
                destroys.Remove(d);
                d.go.kill();
            }
            if (pending != null) Load(pending);
        }

        public static void Run(float seconds)
        {
            for (var end = time + seconds - 1e-9; time < end;) Step();
        }

        public static void Load(string name)
        {
            pending = null;
            objects.ToList().ForEach(g => g.kill());
            coroutines.Clear();
            destroys.Clear();
            Physics.Clear();
            sceneName = name;
            Console.WriteLine("scene: " + name);
            loading = true;
            scenes[name]();
            loading = false;
            Wake();
        }

        /// <summary>Takes a built object out of the scene, to be copied with Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in go.transform.tree()) objects.Remove(t.gameObject);
            return go;
        }

        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        static List<MonoBehaviour> behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static void send(string message)
        {
            foreach (var b in behaviours().Where(b => b.started && !b.destroyed && b.gameObject.activeInHierarchy)) b.Send(message);
        }

        internal static void Wake()
        {
            if (loading) return;
            foreach (var b in behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Send("Awake");
            }
        }

        internal static void Advance(Coroutine c) => guard(() =>
        {
            c.frame = frame;
            if (!c.routine.MoveNext()) coroutines.Remove(c);
            else c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        });

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = copyTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component)) copyFields(pair.Key, pair.Value, map);
            copy.transform.SetParent(parent, false);
            Wake();
            return copy;
        }

        static GameObject copyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            map[original] = go;
            foreach (var c in original.components)
                map[c] = c is Transform && c.GetType() == typeof(Transform) ? go.transform : go.add(c.GetType());
            foreach (var child in original.transform.children)
                copyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Copies the public and [SerializeField] fields as Unity does; references into the copied
        // hierarchy point at the copies, and each renderer gets its own materials.
        static void copyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    var v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    else if (v is Array a)
                    {
                        var array = (Array)a.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array.GetValue(i) is Object e && map.TryGetValue(e, out var m)) array.SetValue(m, i);
                        v = array;
                    }
                    else if (v != null && !(v is Object) && !(v is string) && !f.FieldType.IsValueType) continue;
                    f.SetValue(to, v);
                }
            if (to is Renderer r) r.materials = r.materials.Select(m => (Material)m.copy()).ToArray();
        }
    }
}
