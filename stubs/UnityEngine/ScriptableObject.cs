// Stand-in for the Unity engine's ScriptableObject: a data object outside the scene, made by CreateInstance (which runs Awake and OnEnable).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            Messages.Invoke(o, "Awake");
            Messages.Invoke(o, "OnEnable");
            return o;
        }
        public static ScriptableObject CreateInstance(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t;
                try { t = Array.Find(a.GetTypes(), x => x.Name == className && typeof(ScriptableObject).IsAssignableFrom(x)); }
                catch (System.Reflection.ReflectionTypeLoadException) { continue; }
                if (t != null) return CreateInstance(t);
            }
            Debug.LogWarning("Instance of " + className + " couldn't be created because there is no script with that name.");
            return null;
        }
    }
}
