// Stand-in for the Unity engine (UnityEngine): the player loop, messages, coroutines, Instantiate/Destroy, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal long readyFrame;
        internal double until;
        internal bool done;
    }

    public static class Engine
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Action> later = new List<Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        static bool loading, inEndOfFrame;
        static int building;
        internal static bool quitRequested;
        internal static long frame;
        internal static double loadClock;

        public static bool HasQuit { get; private set; }
        public static double Clock { get; private set; }
        public static DateTime StartDate { get; set; } = DateTime.Now;
        public static DateTime Now => StartDate.AddSeconds(Clock);
        public static IEnumerable<GameObject> Roots => roots.Where(g => !g.destroyed && !g.isPrefab).ToArray();

        public static void AdvanceClock(double seconds) => Clock += seconds;
        public static void Later(Action a) => later.Add(a);
        public static void Press(KeyCode key) => keys.Add(key);
        public static void PressButton(string button) => buttons.Add(button);

        public static void BeginLoad() { loading = true; HasQuit = false; }
        public static void EndLoad()
        {
            loading = false;
            loadClock = Clock;
            foreach (var root in Roots) SyncTree(root);
            // As on a device, a starting app tells its objects after Awake that it is not paused.
            Pause(false);
        }

        public static void MakePrefab(GameObject go)
        {
            go.transform.SetParentRaw(null);
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.isPrefab = true;
            Sync(go);
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            Clock += deltaTime;
            Time.deltaTime = deltaTime;
            var run = later.ToArray();
            later.Clear();
            foreach (var a in run)
                try { a(); } catch (Exception e) { Debug.LogError("Exception: " + e); }
            foreach (var b in Behaviours())
                if (b.onState && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (Call(b, "Start", null, out _) is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
                }
            // Only started behaviours update, so one list serves Update and LateUpdate.
            var started = Behaviours().FindAll(b => b.started);
            foreach (var b in started) if (b.onState && !b.destroyed) Call(b, "Update", null, out _);
            RunCoroutines();
            foreach (var b in started) if (b.onState && !b.destroyed) Call(b, "LateUpdate", null, out _);
            inEndOfFrame = true;
            RunCoroutines();
            inEndOfFrame = false;
            while (destroyQueue.Count > 0)
            {
                var queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in queue) DestroyNow(o);
            }
            keys.Clear();
            buttons.Clear();
            if (quitRequested) Quit();
        }

        public static void Pause(bool paused)
        {
            foreach (var b in Behaviours()) if (b.awoken && Live(b.gameObject)) Call(b, "OnApplicationPause", paused, out _);
        }

        public static void Quit() { Teardown(); HasQuit = true; }

        public static void Reset()
        {
            Teardown();
            HasQuit = false;
            Debug.Lines.Clear();
            Screen.width = 1280;
            Screen.height = 720;
            AudioListener.volume = 1;
            Time.deltaTime = 0;
        }

        static void Teardown()
        {
            foreach (var b in Behaviours()) if (b.awoken && Live(b.gameObject)) Call(b, "OnApplicationQuit", null, out _);
            loading = true;
            for (int i = 0; i < 5 && roots.Count > 0; i++)
                foreach (var root in roots.ToArray()) DestroyNow(root);
            foreach (var o in destroyQueue) DestroyNow(o);
            loading = false;
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            later.Clear();
            keys.Clear();
            buttons.Clear();
            quitRequested = false;
            PlayerPrefs.Save();
            PlayerPrefs.Drop();
        }

        internal static void AddRoot(GameObject go) => roots.Add(go);
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);
        static List<Behaviour> Behaviours()
        {
            var list = new List<Behaviour>();
            foreach (var root in Roots) list.AddRange(root.GetComponentsInChildren<Behaviour>(true));
            return list;
        }

        // Messages
        internal static bool Live(GameObject go) => !go.destroyed && !go.dying && !go.isPrefab && go.activeInHierarchy;

        internal static void Sync(GameObject go) { if (!loading && building == 0) SyncTree(go); }
        internal static void SyncComponent(Component c) { if (!loading && building == 0) Wake(c); }

        static void SyncTree(GameObject go)
        {
            if (go.destroyed || go.dying) return;
            foreach (var c in go.components.ToArray()) Wake(c);
            if (!Live(go)) StopCoroutines(c => ReferenceEquals(c.owner.gameObject, go));
            foreach (var t in go.transform.children.ToArray()) SyncTree(t.gameObject);
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken && Live(c.gameObject)) { c.awoken = true; Call(c, "Awake", null, out _); }
            if (c is Behaviour b && !b.destroyed)
            {
                bool want = b.awoken && b.enabled && Live(b.gameObject);
                if (want != b.onState) { b.onState = want; Call(b, want ? "OnEnable" : "OnDisable", null, out _); }
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(All).FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static object Call(Component c, string name, object arg, out bool found)
        {
            var m = FindMethod(c.GetType(), name);
            found = m != null;
            if (m == null) return null;
            var ps = m.GetParameters();
            if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
            try { return m.Invoke(c, ps.Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError("Exception: " + e.InnerException); }
            catch (ArgumentException e) { Debug.LogError("Exception: " + e); }
            return null;
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options, bool broadcast)
        {
            bool any = false;
            var targets = broadcast ? go.GetComponentsInChildren<MonoBehaviour>() : go.activeInHierarchy ? go.GetComponents<MonoBehaviour>() : new MonoBehaviour[0];
            foreach (var c in targets)
                if (!c.destroyed)
                {
                    Call(c, name, value, out bool found);
                    any |= found;
                }
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: no routine on " + owner.name); return null; }
            if (!owner.gameObject.activeInHierarchy || owner.gameObject.isPrefab || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError("Exception: " + e); more = false; }
            if (!more) { c.done = true; return; }
            c.wait = c.routine.Current;
            c.readyFrame = c.wait is WaitForEndOfFrame && !inEndOfFrame ? frame : frame + 1;
            // Realtime waits count the Clock that Frame and AdvanceClock move, not wall time as in
            // Unity.
            if (c.wait is WaitForSecondsRealtime w) c.until = Clock + w.waitTime;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed) { c.done = true; continue; }
                bool ready = c.wait switch
                {
                    WaitForEndOfFrame => inEndOfFrame && c.readyFrame <= frame,
                    _ when inEndOfFrame => false,
                    WaitForSecondsRealtime => Clock >= c.until && c.readyFrame <= frame,
                    Coroutine other => other.done,
                    _ => c.readyFrame <= frame,
                };
                if (ready) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines) if (match(c)) c.done = true;
        }

        // Destroy
        internal static void QueueDestroy(Object o)
        {
            if (o is null || o.destroyed || o.queued) return;
            o.queued = true;
            destroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            // A Transform is skipped silently here, where Unity logs an error for destroying one.
            if (o is GameObject go) DestroyTree(go);
            else if (o is Component c) { if (!(c is Transform)) DestroyComponent(c); }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            if (go.dying) return;
            var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
            foreach (var g in all) g.dying = true;
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                    if (c is Behaviour b && b.onState) { b.onState = false; Call(b, "OnDisable", null, out _); }
            foreach (var g in all)
            {
                StopCoroutines(c => ReferenceEquals(c.owner.gameObject, g));
                foreach (var c in g.components.ToArray())
                {
                    if (c.awoken && !c.destroyed) Call(c, "OnDestroy", null, out _);
                    c.destroyed = true;
                }
                g.destroyed = true;
            }
            if (go.transform.parentRaw is null) roots.Remove(go); else go.transform.parentRaw.children.Remove(go.transform);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.onState) { b.onState = false; Call(b, "OnDisable", null, out _); }
            StopCoroutines(x => ReferenceEquals(x.owner, c));
            if (c.awoken) Call(c, "OnDestroy", null, out _);
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        // Instantiate
        internal static Object Clone(Object original)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                var copy = original.MemberwiseCopy();
                copy._name = original._name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject clone;
            building++;
            try
            {
                clone = CopyTree(source, null, map, pairs);
                clone._name = source._name + "(Clone)";
                foreach (var (from, to) in pairs) CopyFields(from, to, map);
            }
            finally { building--; }
            Sync(clone);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var d = new GameObject(s._name) { active = s.active };
            if (parent is not null) d.transform.SetParentRaw(parent);
            Transform st = s.transform, dt = d.transform;
            map[s] = d;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            foreach (var c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                d.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in st.children) CopyTree(child.gameObject, dt, map, pairs);
            return d;
        }

        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fields.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            return fields[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
                if (CopyValue(f.GetValue(from), map, out var v)) f.SetValue(to, v);
        }

        static bool CopyValue(object v, Dictionary<object, object> map, out object result)
        {
            result = v;
            // Every struct is copied as is, including types such as DateTime that Unity does not
            // serialize and would leave at their initial value on a clone.
            if (v is null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            if (v is Delegate) return false;
            // A plain object reached twice in one Instantiate becomes one shared copy, where
            // Unity's serialization gives each reference its own copy.
            if (map.TryGetValue(v, out result)) return true;
            var t = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = result = na;
                for (int i = 0; i < a.Length; i++) if (CopyValue(a.GetValue(i), map, out var e)) na.SetValue(e, i);
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = result = nl;
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, out var x) ? x : null);
                return true;
            }
            result = v;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            // Any class outside System namespaces is deep-copied, whether or not it is marked
            // [Serializable] as Unity requires.
            result = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            map[v] = result;
            CopyFields(v, result, map);
            return true;
        }
    }
}
