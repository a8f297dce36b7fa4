// Stand-in for the Unity engine (UnityEngine): Object, the base of everything the engine owns.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal string _name = "";
        internal bool destroyed, queued;

        public string name
        {
            get => this is Component c && (object)c.gameObject != null ? c.gameObject._name : _name;
            set { if (this is Component c && (object)c.gameObject != null) c.gameObject._name = value; else _name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object MemberwiseCopy()
        {
            var o = (Object)MemberwiseClone();
            o.destroyed = o.queued = false;
            return o;
        }

        public static Object Instantiate(Object original) => Engine.Clone(original);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
        public static void Destroy(Object obj) => Engine.QueueDestroy(obj);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go is not null) go.dontDestroy = true;
        }
        public static T FindObjectOfType<T>()
        {
            foreach (var root in Engine.Roots)
            {
                var found = root.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }
    }
}
