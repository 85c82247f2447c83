// Stand-in for the Unity engine's animation: clips (blank placeholders: a length, no curves), the legacy Animation
// component and the Animator, whose states advance with the frames, and AnimationCurve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    public sealed class AnimationState
    {
        internal bool playing;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public bool enabled { get { return playing; } set { playing = value; } }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
        public float normalizedSpeed { get { return length > 0 ? speed / length : 0f; } set { speed = value * length; } }
    }

    /// <summary>The legacy Animation component: named states over clips; the one played advances each frame.</summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        AnimationClip _clip;
        bool defaulted;

        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

        // A prefab's Animation holds its clip, as art: a blank one named after the object.
        void Default()
        {
            if (defaulted) return;
            defaulted = true;
            if (_clip == null && states.Count == 0) clip = new AnimationClip { name = gameObject != null ? gameObject.name : "clip" };
        }

        public AnimationClip clip
        {
            get { Default(); return _clip; }
            set { defaulted = true; _clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
        }
        public AnimationState this[string name] { get { Default(); return states.FirstOrDefault(s => s.name == name); } }
        public bool isPlaying { get { return states.Any(s => s.playing); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
        public int GetClipCount() { Default(); return states.Count; }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }

        public void AddClip(AnimationClip clip, string newName)
        {
            defaulted = true;
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode });
        }
        public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }
        public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState s in states) if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) { s.playing = false; s.time = 0; }
            if (!state.playing) state.time = state.speed < 0 ? state.length : 0f;
            state.playing = true;
            return true;
        }
        /// <summary>
        /// CrossFade switches at once like Play and ignores fadeLength, unlike Unity, which fades
        /// this state in and the others out over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0; } }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }
        /// <summary>
        /// Sample does nothing in this stub, unlike Unity, which applies the states' current poses
        /// to the object at once.
        /// </summary>
        public void Sample() { }

        void OnEnable() { if (playAutomatically && !isPlaying) Play(); }

        // Each frame the playing states move on; a clip played once stops at its end.
        void Update()
        {
            foreach (AnimationState s in states.ToList())
            {
                if (!s.playing) continue;
                s.time += Time.deltaTime * s.speed;
                WrapMode wrap = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                bool ended = s.speed >= 0 ? s.time >= s.length : s.time <= 0;
                if (!ended) continue;
                // PingPong wraps like Loop here, unlike Unity, which plays the clip backward on
                // every other pass.
                if (wrap == WrapMode.Loop || wrap == WrapMode.PingPong) { if (s.length > 0) s.time = Mathf.Repeat(s.time, s.length); }
                else if (wrap == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length);
                else { s.playing = false; s.time = 0; }
            }
        }

        internal override void OnCopied()
        {
            base.OnCopied();
            states = states.Select(s => new AnimationState { clip = s.clip, name = s.name, speed = s.speed, weight = s.weight, layer = s.layer, wrapMode = s.wrapMode }).ToList();
        }

        public IEnumerator GetEnumerator() { Default(); return states.ToList().GetEnumerator(); }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool loop { get; internal set; }
        public int fullPathHash { get { return Animator.StringToHash(name ?? ""); } }
        public int shortNameHash { get { return fullPathHash; } }
        public bool IsName(string n) { return name == n || (name != null && name.EndsWith("." + n)); }
    }

    /// <summary>The Animator: parameters and a current state per layer, whose time advances with the frames.
    /// A state's length comes from the controller's clip of the same name (blank clips: 0, so a state is at its end at once).</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        Dictionary<int, (string state, float time)> layers = new Dictionary<int, (string, float)>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public bool isInitialized { get { return true; } }

        public static int StringToHash(string name)
        {
            unchecked { int h = 0; foreach (char c in name) h = h * 31 + c; return h; }
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            int l = layer < 0 ? 0 : layer;
            float t = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * Length(stateName);
            layers[l] = (stateName, t);
        }
        float Length(string state)
        {
            AnimationClip c = runtimeAnimatorController?.animationClips.FirstOrDefault(x => x != null && x.name == state);
            return c != null ? c.length : 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            layers.TryGetValue(layerIndex, out var cur);
            float len = cur.state == null ? 0f : Length(cur.state);
            return new AnimatorStateInfo { name = cur.state, length = len, normalizedTime = len > 0 ? cur.time / len : 1f };
        }

        /// <summary>
        /// Parameters drive no transitions in this stub: a layer changes state only through Play,
        /// and a trigger stays set until ResetTrigger or Rebind, unlike Unity, whose controller's
        /// transitions switch states and use up triggers.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }

        /// <summary>Moves the current states on by deltaTime (scaled by speed).</summary>
        public void Update(float deltaTime)
        {
            foreach (int l in layers.Keys.ToList()) { var cur = layers[l]; layers[l] = (cur.state, cur.time + deltaTime * speed); }
        }
        void Update() { Update(Time.deltaTime); }
        public void Rebind() { layers.Clear(); parameters.Clear(); }

        internal override void OnCopied()
        {
            base.OnCopied();
            parameters = new Dictionary<string, object>(parameters);
            layers = new Dictionary<int, (string, float)>(layers);
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>A curve through keys, Hermite between them with the keys' tangents, clamped outside them.</summary>
    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> list = new List<Keyframe>();
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;
        public Keyframe[] keys { get { return list.ToArray(); } set { list = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToList(); } }
        public int length { get { return list.Count; } }
        public Keyframe this[int index] { get { return list[index]; } }
        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int AddKey(Keyframe key)
        {
            if (list.Any(k => k.time == key.time)) return -1;
            list.Add(key); list = list.OrderBy(k => k.time).ToList();
            return list.IndexOf(key);
        }
        public void RemoveKey(int index) { list.RemoveAt(index); }
        public int MoveKey(int index, Keyframe key) { list.RemoveAt(index); return AddKey(key); }

        /// <summary>
        /// Evaluate ignores preWrapMode and postWrapMode and always clamps outside the keys, unlike
        /// Unity, which loops or ping-pongs there when those modes ask for it.
        /// </summary>
        public float Evaluate(float time)
        {
            if (list.Count == 0) return 0f;
            if (time <= list[0].time) return list[0].value;
            Keyframe last = list[list.Count - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (list[i].time < time) i++;
            Keyframe a = list[i - 1], b = list[i];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float s = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, s), new Keyframe(timeEnd, valueEnd, s, 0));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) { return new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value)); }
    }
}
