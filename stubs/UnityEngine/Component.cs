// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): components, their messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject _gameObject;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject?.transform; } }
        public override string name { get { return _gameObject?.name ?? base.name; } set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        internal void Attach(GameObject go) { _gameObject = go; }
        internal Component MemberwiseCopy() { var c = (Component)MemberwiseClone(); c.OnCopied(); return c; }
        internal virtual void OnCopied() { }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { gameObject.GetComponentsInChildren(includeInactive, result); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObject.GetComponentsInParent<T>(includeInactive); }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Messages.Invoke(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }

        internal override void OnCopied() { awoken = started = false; }

        internal void Created()
        {
            Engine.Register(this);
            if (gameObject.activeInHierarchy) Wake();
        }
        void Wake()
        {
            awoken = true;
            Messages.Invoke(this, "Awake");
            if (_enabled && !destroyed && gameObject.activeInHierarchy) Messages.Invoke(this, "OnEnable");
        }
        internal void ActiveChanged(bool nowActive)
        {
            if (destroyed) return;
            if (nowActive && !awoken) { Wake(); return; }
            if (!_enabled) return;
            if (!nowActive && this is MonoBehaviour mb) mb.StopAllCoroutines();
            Messages.Invoke(this, nowActive ? "OnEnable" : "OnDisable");
        }
        internal void Destroyed()
        {
            if (destroyed) return;
            if (awoken && _enabled && gameObject.activeInHierarchy) Messages.Invoke(this, "OnDisable");
            if (this is MonoBehaviour mb) mb.StopAllCoroutines();
            if (awoken) Messages.Invoke(this, "OnDestroy");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        public bool useGUILayout { get; set; } = true;

        internal override void OnCopied() { base.OnCopied(); routines.Clear(); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            routines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            // A name with no such method leaves m null, so this throws a NullReferenceException,
            // while Unity logs an error and starts nothing.
            var m = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var c = StartCoroutine(routine);
            c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.ToList()) if (c.Holds(routine)) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.ToList()) if (c.methodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in routines.ToList()) c.Stop(); }

        public void Invoke(string methodName, float time) { Engine.Later(time, () => { if (this) Messages.Invoke(this, methodName); }, this, methodName); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Later(time, () => { if (this) { Messages.Invoke(this, methodName); InvokeRepeating(methodName, repeatRate, repeatRate); } }, this, methodName);
        }
        public void CancelInvoke() { Engine.Cancel(this, null); }
        public void CancelInvoke(string methodName) { Engine.Cancel(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsPending(this, methodName); }
        public bool IsInvoking() { return Engine.IsPending(this, null); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public class CustomYieldInstruction : IEnumerator
    {
        public virtual bool keepWaiting { get { return false; } }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // A running coroutine: a stack of enumerators, stepped once a frame, waiting on what it yields.
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> waiting;
        internal string methodName;
        public bool done { get; private set; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal bool Holds(IEnumerator routine) { return stack.Contains(routine); }
        internal void Stop() { done = true; owner.routines.Remove(this); }

        internal void Step()
        {
            while (!done)
            {
                if (waiting != null) { if (!waiting()) return; waiting = null; }
                if (!owner) { Stop(); return; }
                IEnumerator top = stack.Peek();
                bool more;
                more = top.MoveNext();
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                switch (y)
                {
                    case null: waiting = Engine.NextFrame(); return;
                    case WaitForSeconds w: { float end = Time.time + w.seconds; waiting = () => Time.time >= end; return; }
                    case WaitForSecondsRealtime w: { float end = Time.realtimeSinceStartup + w.seconds; waiting = () => Time.realtimeSinceStartup >= end; return; }
                    case Coroutine c: waiting = () => c.done; return;
                    case WWW www: waiting = () => www.isDone; return;
                    case AsyncOperation op: waiting = () => op.isDone; return;
                    case CustomYieldInstruction cy: waiting = () => !cy.keepWaiting; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    // WaitForEndOfFrame and WaitForFixedUpdate land here and simply wait for the
                    // next frame's coroutine step, after Update. In Unity the first resumes at the
                    // end of the same frame, and the second right after the next FixedUpdate.
                    default: waiting = Engine.NextFrame(); return;
                }
            }
        }
    }
}
