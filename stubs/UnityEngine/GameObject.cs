// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's scene objects. A GameObject keeps its components in one list, with its
    /// Transform first, and lookups skip components flagged destroyed. Parenting moves an object
    /// between Engine's root set and its parent's child list, and activation, enabling and new
    /// components are reported to Engine through Sync and SyncComponent.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isPrefab, dontDestroy, dying;
        public Transform transform { get; }

        public GameObject(string name)
        {
            _name = name;
            transform = new Transform();
            Attach(transform);
            Engine.AddRoot(this);
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentRaw is null || transform.parentRaw.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in req.types)
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.SyncComponent(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (var c in components) if (!c.destroyed && c is T t) return t;
            return default;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            foreach (var c in go.components) if (!c.destroyed && c is T t) list.Add(t);
            foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            var all = GetComponentsInParent<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = transform; t is not null; t = t.parentRaw)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components) if (!c.destroyed && c is T x) list.Add(x);
            return list.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Engine.SendMessage(this, methodName, null, options, false);
        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Engine.SendMessage(this, methodName, null, options, true);
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage(methodName, options);
    }

    public class Transform : Component
    {
        internal Transform parentRaw;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentRaw; set => SetParent(value); }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, parentRaw)) return;
            var world = position;
            SetParentRaw(p);
            if (worldPositionStays) position = world;
            Engine.Sync(gameObject);
        }
        internal void SetParentRaw(Transform p)
        {
            if (parentRaw is null) Engine.RemoveRoot(gameObject); else parentRaw.children.Remove(this);
            parentRaw = p;
            if (p is null) Engine.AddRoot(gameObject); else p.children.Add(this);
        }

        public Vector3 position
        {
            // World position here is only the sum of the positions up the parent chain, ignoring
            // parent rotation and scale, unlike Unity, which applies both.
            get => parentRaw is null ? localPosition : parentRaw.position + localPosition;
            set => localPosition = parentRaw is null ? value : value - parentRaw.position;
        }
        /// <summary>
        /// Rotation here is the local rotation and ignores parents, unlike Unity, where it combines
        /// every parent's rotation.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;
        internal bool onState, started;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Engine.SyncComponent(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName, object value = null) =>
            Engine.StartCoroutine(this, Engine.Call(this, methodName, value, out _) as IEnumerator);
        public static void print(object message) => Debug.Log(message);
    }
}
