// Stand-in for the Spine runtime's animation state (spine-csharp AnimationState, AnimationStateData, TrackEntry): tracks play
// animations as time passes and fire Start, End, Complete and Event.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationStateData
    {
        public SkeletonData skeletonData;
        public float defaultMix;
        public AnimationStateData(SkeletonData skeletonData) { this.skeletonData = skeletonData; }
        public SkeletonData SkeletonData { get { return skeletonData; } }
        public float DefaultMix { get { return defaultMix; } set { defaultMix = value; } }
    }

    public class TrackEntry
    {
        internal float lastTime = -1;
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Time { get; set; }
        public float LastTime { get { return lastTime; } set { lastTime = value; } }
        public float EndTime { get; set; }
        public float TimeScale { get; set; } = 1;
        public override string ToString() { return Animation == null ? "<none>" : Animation.Name; }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate Start;
        public event StartEndDelegate End;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        readonly AnimationStateData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        readonly List<Event> events = new List<Event>();

        public AnimationState(AnimationStateData data) { this.data = data ?? throw new ArgumentNullException("data"); }
        public AnimationStateData Data { get { return data; } }
        public float TimeScale { get; set; } = 1;

        /// <summary>Moves each track's time on; a finished loop or animation fires Complete, and a finished one-shot track ends.</summary>
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry current = tracks[i];
                if (current == null) continue;
                float time = current.Time + delta * current.TimeScale, endTime = current.EndTime;
                current.Time = time;
                bool completed = current.Loop
                    ? endTime > 0 && current.lastTime % endTime > time % endTime
                    : current.lastTime < endTime && time >= endTime;
                if (completed)
                {
                    int count = endTime > 0 ? (int)(time / endTime) : 1;
                    Complete?.Invoke(this, i, count);
                }
                if (i < tracks.Count && tracks[i] == current && !current.Loop && current.lastTime >= endTime) ClearTrack(i);
            }
        }

        /// <summary>Fires the events keyed between each track's last applied time and its time now.</summary>
        public void Apply(Skeleton skeleton)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry current = tracks[i];
                if (current == null) continue;
                events.Clear();
                float time = current.Time;
                if (!current.Loop && time > current.EndTime) time = current.EndTime;
                // This stub's animations hold only event timelines, so Apply fires events but
                // leaves the bones where they are; spine-csharp's Apply also poses the bones.
                current.Animation.Apply(skeleton, current.lastTime, time, current.Loop, events);
                foreach (Event e in events.ToArray()) Event?.Invoke(this, i, e);
                current.lastTime = current.Time;
            }
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
            tracks.Clear();
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= tracks.Count) return;
            TrackEntry current = tracks[trackIndex];
            if (current == null) return;
            tracks[trackIndex] = null;
            End?.Invoke(this, trackIndex);
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = data.skeletonData.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName);
            return SetAnimation(trackIndex, animation, loop);
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException("animation");
            // No crossfade happens here. The new entry takes the track at once and DefaultMix is
            // never read, whereas spine-csharp's SetAnimation mixes out of the previous entry over
            // the pair's mix time or the default mix.
            var entry = new TrackEntry { Animation = animation, Loop = loop, EndTime = animation.Duration };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry current = tracks[trackIndex];
            tracks[trackIndex] = entry;
            if (current != null) End?.Invoke(this, trackIndex);
            Start?.Invoke(this, trackIndex);
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        public override string ToString()
        {
            var names = new List<string>();
            foreach (TrackEntry t in tracks) if (t != null) names.Add(t.ToString());
            return names.Count == 0 ? "<none>" : string.Join(", ", names);
        }
    }
}
