/*
 * Stand-in for the Unity player loop, headless. The host registers a builder for each scene,
 * loads the first one and calls Frame(); each frame advances simulated time by a fixed step and
 * runs, in order: queued Later actions, Start for new behaviours, WaitForFixedUpdate coroutines,
 * Update, the other coroutines, OnGUI, WaitForEndOfFrame coroutines, then due destroys, async
 * scene loads and a requested scene switch. Messages are found by reflection whatever their
 * access; an exception in a message or a coroutine is logged and the frame goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal Behaviour owner;
        internal object wait;
        internal float until;
        internal int frame, phase;
        internal bool done;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }

    public static class Engine
    {
        public static float Step = 0.02f;
        public static TextWriter Out = Console.Out;
        public static string GuiClick;
        public static readonly List<string> GuiLabels = new List<string>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static string nextScene;
        static bool building;
        static int frame, phase;
        const int Fixed = 1, Update = 2, Gui = 3, End = 4;

        public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed && !g.asset);
        public static string SceneName { get; private set; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Runs the action at the start of the next frame, on the game's thread.</summary>
        public static void Later(Action action) { later.Add(action); }

        /// <summary>Keeps a prefab out of the scene: it gets no messages and is found by nothing.</summary>
        public static GameObject Asset(GameObject go) { go.asset = true; return go; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            if (c is Behaviour b)
            {
                behaviours.Add(b);
                if (!building) AwakePending();
            }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (active) { if (!building) AwakePending(); return; }
            foreach (Coroutine co in running.ToList())
                if (!co.owner.gameObject.activeInHierarchy) Stop(co);
        }

        static void AwakePending()
        {
            foreach (Behaviour b in behaviours.ToList())
            {
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); running.Clear(); doomed.Clear(); later.Clear(); loads.Clear();
            nextScene = null; GuiClick = null; frame = 0; Time.time = 0; Time.timeScale = 1;
            Input.Clear();
        }

        public static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (GameObject go in objects.ToList()) if (!go.keep) DestroyNow(go);
            SceneName = name;
            building = true;
            try { build(); }
            finally { building = false; }
            AwakePending();
        }

        internal static void RequestScene(string name) { nextScene = name; }

        /// <summary>
        /// Only Start, Update and OnGUI are sent each frame. Unlike Unity, this loop never sends
        /// FixedUpdate, LateUpdate, OnEnable, OnDisable or OnDestroy. It calls OnGUI once per frame
        /// rather than once per GUI event, and it advances time by the fixed Step where Unity's
        /// deltaTime follows real frame time.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            List<Action> now = later.ToList();
            later.Clear();
            foreach (Action a in now) Guard(a);

            foreach (Behaviour b in behaviours.ToList())
            {
                if (!b.started && b.awoken && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Resume(Fixed);
            phase = Update;
            foreach (Behaviour b in behaviours.ToList()) if (b.started && Live(b)) Call(b, "Update");
            Resume(Update);
            phase = Gui;
            GuiLabels.Clear();
            foreach (Behaviour b in behaviours.ToList()) if (b.started && Live(b)) Call(b, "OnGUI");
            GuiClick = null;
            Resume(End);
            phase = 0;
            Input.EndFrame();

            foreach (var d in doomed.ToList())
            {
                if (d.at <= Time.time) { doomed.Remove(d); DestroyNow(d.obj); }
            }
            foreach (AsyncOperation op in loads.ToList())
            {
                if (op.progress < 0.9f) op.progress = 0.9f;
                else if (op.allowSceneActivation) { op.progress = 1f; op.isDone = true; loads.Remove(op); nextScene = op.scene; }
            }
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                LoadNow(name);
            }
        }

        /// <summary>Sends OnApplicationQuit to every live behaviour.</summary>
        public static void Quit()
        {
            foreach (Behaviour b in behaviours.ToList()) if (b.awoken && !b.destroyed) Call(b, "OnApplicationQuit");
        }

        static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void Call(Behaviour b, string message)
        {
            MethodInfo m = Message(b.GetType(), message);
            if (m != null) Guard(() => m.Invoke(b, null));
        }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            return messages[(type, name)] = found;
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(4)));
            }
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(Behaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner };
            if (!owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Behaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in running.ToList())
                if (co.owner == (object)owner && (routine == null || co.routine == routine)) Stop(co);
        }

        static void Stop(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        static void Advance(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (co.done) return;
            if (!more) { Finish(co); return; }
            object y = co.routine.Current;
            co.frame = frame;
            co.phase = phase;
            if (y is IEnumerator nested) y = StartCoroutine(co.owner, nested);
            co.wait = y;
            if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
            if (y is Coroutine child)
            {
                if (child.done) co.wait = null;
                else child.waiters.Add(co);
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
            foreach (Coroutine w in co.waiters) if (!w.done && w.wait == co) Advance(w);
        }

        static void Resume(int which)
        {
            phase = which;
            foreach (Coroutine co in running.ToList())
            {
                if (!co.done && Ready(co, which)) Advance(co);
            }
        }

        static bool Ready(Coroutine co, int which)
        {
            bool later = co.frame < frame;
            switch (co.wait)
            {
                // Such a wait resumes exactly once per frame here, while Unity may run zero or
                // several fixed steps in one frame.
                case WaitForFixedUpdate _: return which == Fixed && later;
                case WaitForEndOfFrame _: return which == End && (later || co.phase < End);
                case Coroutine _: return false;
                case WaitForSeconds w: return which == Update && later && Time.time >= co.until;
                case CustomYieldInstruction c: return which == Update && later && !c.keepWaiting;
                case AsyncOperation op: return which == Update && op.isDone;
                default: return which == Update && later;
            }
        }

        // ---- instantiate and destroy

        internal static Object Clone(Object original)
        {
            if (original is Component comp)
            {
                GameObject copy = (GameObject)Clone(comp.gameObject);
                return copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            // Only this game object's own components are copied: unlike Unity's Instantiate,
            // objects parented under its transform are not cloned with it.
            var src = (GameObject)original;
            var go = new GameObject(src.name + "(Clone)") { active = src.active };
            go.transform.position = src.transform.position;
            go.transform.localScale = src.transform.localScale;
            go.transform.rotation = src.transform.rotation;
            var map = new Dictionary<object, object> { [src] = go, [src.transform] = go.transform };
            bool was = building;
            building = true;
            foreach (Component c in src.components)
            {
                if (c == (object)src.transform) continue;
                map[c] = go.AddComponent(c.GetType());
            }
            foreach (Component c in src.components)
                if (c != (object)src.transform) CopyFields(c, (Component)map[c], map);
            building = was;
            if (!building) AwakePending();
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
                    // A value of any other class, such as an AnimationCurve, stays shared with the
                    // original here, and arrays and lists get new containers holding the same
                    // elements, whereas Unity's Instantiate gives the clone its own copies of
                    // serializable values.
                    object v = f.GetValue(from);
                    if (v != null && map.TryGetValue(v, out object mapped)) v = mapped;
                    else if (v is Array a) v = a.Clone();
                    else if (v is IList list) v = Activator.CreateInstance(v.GetType(), list);
                    f.SetValue(to, v);
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                foreach (GameObject child in objects.Where(o => o.transform.parent == (object)go.transform).ToList()) DestroyNow(child);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is Behaviour b)
                {
                    behaviours.Remove(b);
                    foreach (Coroutine co in running.ToList()) if (co.owner == (object)b) Stop(co);
                }
                // Destroying a transform marks its game object destroyed here, while Unity refuses
                // to destroy a Transform and logs an error instead.
                if (c == (object)c.gameObject.transform) c.gameObject.destroyed = true;
            }
        }
    }
}
