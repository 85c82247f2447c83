// Stand-in for the Unity engine (UnityEngine.GameObject): an object that holds components and, through its transform, children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, prefabTemplate;
        bool _activeSelf = true;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return !destroyed && !prefabTemplate && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool isStatic { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            roots.Add(this);
            foreach (Type t in types) AddComponent(t);
        }

        internal static IEnumerable<GameObject> Roots() { return roots.Where(r => !r.destroyed).ToList(); }
        internal static IEnumerable<GameObject> AllObjects() { return Roots().SelectMany(r => r.Tree()); }
        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
        }
        internal void SetRoot(bool isRoot)
        {
            roots.Remove(this);
            if (isRoot) roots.Add(this);
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy) HierarchyActiveChanged(!was);
        }
        internal void HierarchyActiveChanged(bool nowActive)
        {
            foreach (GameObject go in Tree().ToList())
            {
                if (go != this && !go._activeSelf) continue;
                if (go.activeInHierarchy != nowActive) continue;
                foreach (Component c in go.components.ToList())
                    if (c is Behaviour b) b.ActiveChanged(nowActive);
            }
        }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        [Obsolete] public void SetActiveRecursively(bool state) { foreach (GameObject go in Tree().ToList()) go.SetActive(state); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in r.Types()) if (GetComponent(t) == null && !t.IsAbstract) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (c is Behaviour b) b.Created();
            return c;
        }
        internal void RemoveComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b) b.Destroyed();
            c.destroyed = true;
            components.Remove(c);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Tree().Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }
        /// <summary>
        /// The walk up returns a component from any parent, whether active or not, while Unity's
        /// overload without includeInactive returns one only from an active object.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        /// <summary>
        /// includeInactive is ignored, so components of every parent are collected, while Unity
        /// with false leaves out inactive objects.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        public bool CompareTag(string value) { return tag == value; }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour) received |= Messages.Invoke(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
        /// <summary>
        /// The options argument is ignored: each object on the way up is asked without requiring a
        /// receiver, so nothing is logged when none answers, while Unity with RequireReceiver logs
        /// an error.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
        /// <summary>
        /// As above, options is ignored and no error is logged when no object in the tree has the
        /// method, unlike Unity with RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (GameObject go in Tree().ToList()) if (go.activeInHierarchy) go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject r in Roots())
                    if (r.name == parts[0] && r.activeInHierarchy)
                    {
                        Transform t = r.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws for a tag
        /// it does not know.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// An undefined tag gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (GameObject go in Tree().Reverse().ToList())
            {
                foreach (Component c in go.components.ToList()) if (c is Behaviour b) b.Destroyed();
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                roots.Remove(go);
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
        }

        // Application.LoadLevel: every object not kept by DontDestroyOnLoad goes.
        internal static void UnloadScene()
        {
            foreach (GameObject r in Roots()) if (!r.keepOnLoad) r.DestroyTree();
        }

        // Instantiate: a copy of the tree, references inside it pointed at the copy.
        internal GameObject Clone()
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(map, null);
            foreach (object o in map.Values.ToList()) if (o is Component c) Remap(c, map);
            foreach (GameObject go in copy.Tree().ToList())
                foreach (Component c in go.components.ToList()) if (c is Behaviour b) b.Created();
            return copy;
        }
        GameObject CloneTree(Dictionary<object, object> map, Transform parent)
        {
            var copy = new GameObject(name);
            copy.tag = tag; copy.layer = layer; copy._activeSelf = _activeSelf;
            map[this] = copy; map[transform] = copy.transform;
            copy.transform.CopyFrom(transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = c.MemberwiseCopy();
                cc.Attach(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(map, copy.transform);
            return copy;
        }
        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v == null) continue;
                    if (map.TryGetValue(v, out object nv)) f.SetValue(c, nv);
                    // A field that Unity doesn't serialize isn't copied: the copy's own collection starts empty, and its own object of a
                    // class without [Serializable] (a GUI's pool) starts new, as its initializer made it.
                    else if (t.Assembly != typeof(GameObject).Assembly && !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && (v is ICollection && !(v is Array) || v.GetType().IsClass && !v.GetType().IsSerializable && !(v is Object) && !(v is Delegate))
                        && v.GetType().GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(v.GetType()));
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                    {
                        var na = (Array)arr.Clone();
                        for (int i = 0; i < na.Length; i++) { object e = na.GetValue(i); if (e != null && map.TryGetValue(e, out object ne)) na.SetValue(ne, i); }
                        f.SetValue(c, na);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) nl.Add(e != null && map.TryGetValue(e, out object ne) ? ne : e);
                        f.SetValue(c, nl);
                    }
                    else if (v is IList handlers && v.GetType().IsGenericType && !v.GetType().GetGenericArguments()[0].IsValueType)
                        foreach (object e in handlers) if (e != null) RemapHandler(e, map);
                }
        }

        // A handler in a copied component's list (NGUI's EventDelegate): its target inside the copied tree becomes the copy.
        static void RemapHandler(object handler, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in handler.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object v = f.GetValue(handler);
                if (v is Delegate d && d.Target != null && map.TryGetValue(d.Target, out object nt))
                    f.SetValue(handler, Delegate.CreateDelegate(d.GetType(), nt, d.Method));
                else if (v is Object && map.TryGetValue(v, out object nv))
                    f.SetValue(handler, nv);
                else if (v is Array args && !(v is Object[]) && !args.GetType().GetElementType().IsValueType && args.GetType().GetElementType() != typeof(string))
                {
                    // Its arguments (NGUI's parameters): each one copied, an object inside the copied tree become the copy.
                    var na = (Array)args.Clone();
                    for (int i = 0; i < na.Length; i++)
                    {
                        object e = na.GetValue(i);
                        if (e == null) continue;
                        object ce = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(e, null);
                        RemapHandler(ce, map);
                        na.SetValue(ce, i);
                    }
                    f.SetValue(handler, na);
                }
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    // Unity calls its messages (Awake, Start, OnClick, ...) by name, whatever their access.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
            found = list.ToArray();
            cache[(type, name)] = found;
            return found;
        }

        public static bool Has(object target, string name) { return Find(target.GetType(), name).Length > 0; }

        public static bool Invoke(object target, string name, object value = null)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0) return false;
            MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? methods.FirstOrDefault(x => x.GetParameters().Length == 1 && value == null && !x.GetParameters()[0].ParameterType.IsValueType)
                ?? methods.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }
    }
}
