// Stand-in for the Unity engine (UnityEngine.Object): named engine objects, their destruction and copying.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name ?? GetType().Name; } set { _name = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : (o == null && !this); }
        public override int GetHashCode() { return GetInstanceID(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        /// <summary>
        /// Unity waits until after the current Update loop to destroy an object, but here a zero
        /// delay destroys it at once.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0f) { Engine.Later(t, () => Destroy(obj)); return; }
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }
        public static void DestroyImmediate(Object obj) { Destroy(obj); }
        /// <summary>
        /// allowAssets is ignored here, whereas Unity refuses to destroy assets unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowAssets) { Destroy(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity applies this only to root objects and warns otherwise, but here a child makes
            // its whole root tree survive.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T copy = Instantiate(original);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            if (go != null) go.transform.SetParent(parent, false);
            return copy;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
            return copy;
        }
        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return go.Clone();
            if (original is Component c)
            {
                GameObject copy = c.gameObject.Clone();
                int index = c.gameObject.components.IndexOf(c);
                return copy.components[index];
            }
            // A null original gives null here, whereas Unity throws an ArgumentException.
            return original == null ? null : original.CloneAsset();
        }
        protected internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in GameObject.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
}
