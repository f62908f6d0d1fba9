// The stand-in's player loop: what Unity's engine does between the game's scripts. It keeps the
// objects of the loaded scenes, sends the life-cycle messages (Awake, OnEnable, Start, FixedUpdate
// once a frame, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), steps coroutines and Invoke timers,
// destroys objects at the end of a frame and advances a simulated clock by a fixed 1/60 s a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> waitUntil;
        internal bool endOfFrame, done;
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building;
        internal static bool IsBuilding { get { return building > 0; } }
        internal static int ActiveSceneHandle = 1;
        /// <summary>Exceptions the game's code threw inside a message, coroutine or callback.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Work that other stand-ins hand to the frame loop (web replies, timers of their own).</summary>
        public static event Action OnFrame;

        class InvokeTimer { public MonoBehaviour owner; public string method; public float time, repeat; }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.destroyed && !root.isAsset)
                    foreach (GameObject go in Tree(root)) yield return go;
        }
        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (!child.go.destroyed)
                    foreach (GameObject g in Tree(child.go)) yield return g;
        }
        internal static IEnumerable<GameObject> RootsOfScene(int handle)
        {
            return roots.Where(r => !r.destroyed && !r.isAsset && r.sceneHandle == handle).ToArray();
        }

        static readonly List<GameObject> newAssets = new List<GameObject>();

        /// <summary>A prefab as a scene references it: an asset object outside the scene carrying T.
        /// References left unset are filled at the end of Build, as for scene objects.</summary>
        public static T Prefab<T>(string name) where T : Component
        {
            GameObject go = new GameObject(name) { isAsset = true };
            RemoveRoot(go);
            newAssets.Add(go);
            T c = go.AddComponent<T>();
            go.isPlaceholder = true;
            return c;
        }

        /// <summary>A reference the scene leaves empty: the serializer makes no placeholder for
        /// that field of the component being built.</summary>
        public static void LeaveEmpty(Component c, string field) { Serializer.leftEmpty.Add(new KeyValuePair<object, string>(c, field)); }

        /// <summary>Builds objects without life-cycle messages; at the end the references a scene
        /// would have assigned are filled and the new objects are woken as a loaded scene is.</summary>
        public static void Build(Action build)
        {
            HashSet<GameObject> before = new HashSet<GameObject>(SceneObjects());
            building++;
            try { build(); }
            finally { building--; }
            List<GameObject> made = SceneObjects().Where(g => !before.Contains(g)).ToList();
            foreach (GameObject go in newAssets.SelectMany(Tree).ToList())
                foreach (Component c in go.components.ToArray())
                    if (!(c is Transform)) Serializer.FillReferences(c, 1);
            newAssets.Clear();
            foreach (GameObject go in made)
                foreach (Component c in go.components.ToArray())
                    if (!(c is Transform)) Serializer.FillReferences(c, 0);
            Serializer.leftEmpty.Clear();
            foreach (GameObject go in made.Where(g => g.transform.parent == null || before.Contains(g.transform.parent.gameObject)))
                Refresh(go);
        }
        internal static void Suspend(Action act)
        {
            building++;
            try { act(); } finally { building--; }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the components of a subtree whose state changed.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building > 0 || go.isAsset) return;
            foreach (GameObject g in Tree(go).ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c.destroyed || c is Transform) continue;
                    bool active = g.activeInHierarchy;
                    if (active && !c.awakened)
                    {
                        c.awakened = true;
                        CallMessage(c, "Awake", null);
                        if (c.destroyed || !g.activeInHierarchy) continue;
                    }
                    bool on = active && (!(c is Behaviour) || ((Behaviour)c).isEnabled);
                    if (on && !c.enabledState) { c.enabledState = true; CallMessage(c, "OnEnable", null); }
                    else if (!on && c.enabledState)
                    {
                        c.enabledState = false;
                        CallMessage(c, "OnDisable", null);
                    }
                    if (!active && c is MonoBehaviour mb) StopCoroutines(mb, x => true);
                }
            }
        }

        static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            if (m == null && args == 1) m = FindMethod(type, name, 0);
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a message by name, as Unity does, finding private and protected methods;
        /// an IEnumerator result of Start runs as a coroutine.</summary>
        internal static object CallMessage(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return null;
            object result = Guard(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }));
            if (name == "Start" && result is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
            return result;
        }

        /// <summary>Runs game code as Unity does: an exception is logged and the loop goes on.</summary>
        public static object Guard(Func<object> act)
        {
            try { return act(); }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                Errors.Add(ex);
                Debug.LogException(ex);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && match(c)).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Step(Coroutine c)
        {
            c.waitUntil = null;
            c.endOfFrame = false;
            while (!c.done)
            {
                if (c.stack.Count == 0) { Finish(c); return; }
                IEnumerator top = c.stack.Peek();
                bool moved = false;
                try { moved = top.MoveNext(); }
                catch (Exception ex)
                {
                    Guard(() => { throw ex; });
                    Finish(c);
                    return;
                }
                if (c.done) return;
                if (!moved) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y == null) { int frame = Time.frameCount; c.waitUntil = () => Time.frameCount > frame; return; }
                if (y is Coroutine other) { c.waitUntil = () => other.done; return; }
                if (y is WaitForSeconds ws) { float until = Time.time + ws.seconds; c.waitUntil = () => Time.time >= until - 1e-5f; return; }
                if (y is WaitForSecondsRealtime wr) { float until = Time.unscaledTime + wr.waitTime; c.waitUntil = () => Time.unscaledTime >= until - 1e-5f; return; }
                if (y is WaitForEndOfFrame) { c.endOfFrame = true; return; }
                if (y is AsyncOperation op) { c.waitUntil = () => op.isDone; return; }
                int next = Time.frameCount;
                c.waitUntil = () => Time.frameCount > next;
                return;
            }
        }
        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed) { if (c.owner.destroyed) Finish(c); continue; }
                if (endOfFrame ? c.endOfFrame : (!c.endOfFrame && c.waitUntil != null && (bool)(Guard(() => c.waitUntil()) ?? true)))
                    Step(c);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeTimer { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method)); }

        internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (GameObject g in Tree(go).Reverse().ToArray())
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                foreach (GameObject g in Tree(go).ToArray()) g.destroyed = true;
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component comp)
            {
                // A Transform is silently skipped here. Unity refuses to destroy a Transform and
                // logs an error.
                if (comp is Transform) return;
                DestroyComponent(comp);
                comp.go.components.Remove(comp);
            }
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.enabledState) { c.enabledState = false; CallMessage(c, "OnDisable", null); }
            if (c.awakened) CallMessage(c, "OnDestroy", null);
            if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
            c.destroyed = true;
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            SceneManagement.SceneManager.ProcessPending();
            OnFrame?.Invoke();
            List<Component> live = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !(c is Transform)).ToList();
            foreach (Component c in live)
                if (c.enabledState && !c.started && !c.destroyed) { c.started = true; CallMessage(c, "Start", null); }
            foreach (Component c in live)
                if (c.enabledState && !c.destroyed && c.started) CallMessage(c, "FixedUpdate", null);
            foreach (Component c in live)
                if (c.enabledState && !c.destroyed && c.started) CallMessage(c, "Update", null);
            RunCoroutines(false);
            foreach (InvokeTimer i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time + 1e-5f < i.time) continue;
                if (i.repeat < 0) invokes.Remove(i); else i.time += Math.Max(i.repeat, FrameTime);
                CallMessage(i.owner, i.method, null);
            }
            foreach (Component c in live)
                if (c.enabledState && !c.destroyed && c.started) CallMessage(c, "LateUpdate", null);
            // OnGUI is called once a frame here. Unity calls it once for each GUI event, at least
            // a layout and a repaint pass per frame.
            foreach (Component c in live)
                if (c.enabledState && !c.destroyed && c.started) CallMessage(c, "OnGUI", null);
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
                if (d.Value <= Time.time + 1e-5f) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
        }

        /// <summary>Runs the player loop for a span of simulated time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Runs frames until the condition holds or the time is up; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += FrameTime)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        /// <summary>Drops every object, coroutine and timer: a fresh player, as for a new test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); Errors.Clear();
            Time.Reset();
            GUI.LastLabel = null;
            SceneManagement.SceneManager.Reset();
        }
    }
}
