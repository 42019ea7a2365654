// Stand-in for the Unity engine's player loop (UnityEngine). The host program registers its scenes
// here, starts one and runs frames; scripts get their messages in Unity's order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Timer { public Component owner; public float at; public int frame; public Action action; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static int frame;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int pendingScene = -1;

        /// <summary>Exceptions thrown by scripts; each is logged and the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;
        public static string ActiveScene;

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        /// <summary>Adds a scene to the build; its index is the order of registration.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void Start(string scene) { pendingScene = IndexOf(scene); LoadPending(); }

        internal static void Load(int index) { pendingScene = index; }
        internal static int IndexOf(string name) { return scenes.FindIndex(s => s.Key == name); }

        static void LoadPending()
        {
            KeyValuePair<string, Action> scene = scenes[pendingScene];
            pendingScene = -1;
            foreach (GameObject go in objects.Where(o => !o.keep && o.transform.parent == null).ToList()) go.DestroyTree();
            objects.RemoveAll(o => o.destroyed);
            int first = objects.Count;
            loading = true;
            try { scene.Value(); } finally { loading = false; }
            ActiveScene = scene.Key;
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.activeInHierarchy) Wake(go);
        }

        /// <summary>Ends the program as a quit does: OnApplicationQuit, then every object is gone.</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour b in Behaviours(objects)) Call(b, "OnApplicationQuit");
            Application.RaiseQuitting();
            foreach (GameObject go in objects) go.DestroyTree();
            objects.Clear();
            timers.Clear();
            pendingScene = -1;
            QuitRequested = false;
            Input.Release();
            Input.EndFrame();
        }

        /// <summary>Runs one frame: Start, FixedUpdate, physics, Update, coroutines and Invoke.</summary>
        public static void Frame()
        {
            frame++;
            // Time is the frame count times Time.deltaTime, a fixed step, not the measured clock
            // that Unity keeps.
            Time.time = frame * Time.deltaTime;
            foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, whereas Unity's fixed timestep may run
            // it zero or several times in one frame.
            foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "FixedUpdate");
            Physics2D.Step();
            foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "Update");
            foreach (MonoBehaviour b in Live())
                foreach (Coroutine c in b.routines.ToList())
                    if (!c.done && c.frame < frame && Due(c.resumeAt)) Resume(b, c);
            foreach (Timer t in timers.Where(t => t.frame < frame && Due(t.at)).ToList())
            {
                timers.Remove(t);
                if (t.owner == null || !t.owner.destroyed) Run(t.action);
            }
            Input.EndFrame();
            if (pendingScene >= 0) LoadPending();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !QuitRequested; i--) Frame();
        }

        static bool Due(float at) { return Time.time >= at - 0.0001f; }

        static List<MonoBehaviour> Live()
        {
            return Behaviours(objects.Where(o => o.activeInHierarchy)).Where(b => b.enabled).ToList();
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> list)
        {
            return list.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Schedule(Component owner, float delay, Action action)
        {
            timers.Add(new Timer { owner = owner, at = Time.time + delay, frame = frame, action = action });
        }

        /// <summary>Runs the action on the next frame, as an SDK's callback arrives.</summary>
        internal static void NextFrame(Action action) { Schedule(null, 0f, action); }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            Wake(go);
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToList()) if (!c.awoken) Awake(c, false);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnEnable");
        }

        internal static void Awake(Component c, bool enable)
        {
            c.awoken = true;
            if (!(c is MonoBehaviour b)) return;
            Call(b, "Awake");
            if (enable) Call(b, "OnEnable");
        }

        internal static void Deactivate(GameObject go)
        {
            // Only stops coroutines; OnDisable is never sent, unlike Unity, which calls it on each
            // enabled script as its object goes inactive.
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) b.StopAllCoroutines();
            foreach (Transform child in go.transform.children) Deactivate(child.gameObject);
        }

        internal static void Resume(MonoBehaviour owner, Coroutine c)
        {
            Run(() =>
            {
                c.frame = frame;
                try
                {
                    if (!c.routine.MoveNext()) c.done = true;
                    else c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0.0002f);
                }
                catch { c.done = true; throw; }
            });
            if (c.done) owner.routines.Remove(c);
        }

        /// <summary>Sends a message to a script, when it has a method of that name.</summary>
        internal static void Call(MonoBehaviour target, string method, params object[] args)
        {
            if (target.destroyed) return;
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method);
                methods[(type, method)] = m;
            }
            if (m != null && m.GetParameters().Length == args.Length) Run(() => m.Invoke(target, args));
        }

        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                Errors.Add(inner);
                Debug.Log(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace?.Split('\n')[0]);
            }
        }
    }
}
