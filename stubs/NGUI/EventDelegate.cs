// Stand-in for NGUI (EventDelegate): a call to a method, by delegate or by target MonoBehaviour and method name, with its parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public class Parameter
    {
        public Parameter() { }
        public Parameter(object value) { this.value = value; }
        public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }

        public UnityEngine.Object obj { get; set; }
        public string field { get; set; }
        public object value
        {
            get
            {
                if (_value != null || obj == null) return _value;
                if (string.IsNullOrEmpty(this.field)) return obj;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                FieldInfo f = obj.GetType().GetField(this.field, flags);
                if (f != null) return f.GetValue(obj);
                PropertyInfo p = obj.GetType().GetProperty(this.field, flags);
                return p?.GetValue(obj);
            }
            set { _value = value; }
        }
        object _value;
    }

    Callback _callback;
    MonoBehaviour _target;
    string _methodName;
    MethodInfo _method;

    public bool oneShot { get; set; }
    public Parameter[] parameters { get; set; }

    public EventDelegate() { }
    internal object MemberwiseCopy() { return MemberwiseClone(); }
    public EventDelegate(Callback call) { Set(call); }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public MonoBehaviour target { get { return _target; } set { _target = value; _callback = null; _method = null; } }
    public string methodName { get { return _methodName; } set { _methodName = value; _callback = null; _method = null; } }
    public bool isValid { get { return _callback != null || (_target != null && !string.IsNullOrEmpty(_methodName)); } }

    public void Set(Callback call)
    {
        Clear();
        if (call == null) return;
        _callback = call;
        _target = call.Target as MonoBehaviour;
        _methodName = call.Method.Name;
    }
    public void Set(MonoBehaviour target, string methodName)
    {
        Clear();
        _target = target;
        _methodName = methodName;
    }
    public void Clear()
    {
        _callback = null;
        _target = null;
        _methodName = null;
        _method = null;
        parameters = null;
    }

    public bool Execute()
    {
        if (_callback != null)
        {
            if (!ReferenceEquals(_target, null) && !_target) return false;
            _callback();
            return true;
        }
        if (_target == null || string.IsNullOrEmpty(_methodName)) return false;
        if (_method == null)
        {
            int count = parameters?.Length ?? 0;
            for (Type t = _target.GetType(); t != null && _method == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == _methodName && (_method == null || m.GetParameters().Length == count)) _method = m;
            if (_method == null) { Debug.LogError("EventDelegate: " + _target.GetType() + " has no method " + _methodName); return false; }
        }
        ParameterInfo[] infos = _method.GetParameters();
        var args = new object[infos.Length];
        for (int i = 0; i < infos.Length; i++)
            args[i] = parameters != null && i < parameters.Length ? parameters[i].value : (infos[i].HasDefaultValue ? infos[i].DefaultValue : null);
        try { _method.Invoke(_target, args); }
        catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        return true;
    }

    public override string ToString()
    {
        return _target != null ? _target.GetType().Name + "/" + _methodName : (_methodName ?? "[delegate]");
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            // An exception thrown by one delegate ends the whole pass here. NGUI instead catches
            // and logs it, then runs the rest of the list.
            del.Execute();
            if (del.oneShot) list.Remove(del);
        }
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        list.Clear();
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list) if (d != null && d.Matches(callback)) return d;
        var del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }
    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }
    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
        // NGUI adds a new delegate copied from ev and leaves ev untouched. This stub adds ev
        // itself and overwrites its oneShot, so the caller and the list share one object.
        ev.oneShot = oneShot;
        list.Add(ev);
    }

    bool Matches(Callback callback)
    {
        return callback != null && (_callback == callback || (_callback == null && _target != null && ReferenceEquals(callback.Target, _target) && callback.Method.Name == _methodName));
    }
    public override bool Equals(object obj)
    {
        if (obj is Callback cb) return Matches(cb);
        if (obj is EventDelegate d)
        {
            if (ReferenceEquals(d, this)) return true;
            if (_callback != null) return _callback == d._callback;
            return d._callback == null && ReferenceEquals(_target, d._target) && _methodName == d._methodName && _target != null;
        }
        return false;
    }
    public override int GetHashCode() { return _methodName?.GetHashCode() ?? 0; }
}
