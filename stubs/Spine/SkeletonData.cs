// Stand-in for the Spine runtime's data (spine-csharp SkeletonData, BoneData, Skin, EventData, Event, Animation, EventTimeline, SkeletonJson).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Spine
{
    public class BoneData
    {
        public string name;
        public BoneData parent;
        public float x, y, rotation, scaleX = 1, scaleY = 1;
        public BoneData(string name, BoneData parent) { this.name = name; this.parent = parent; }
        public string Name { get { return name; } }
        public BoneData Parent { get { return parent; } }
        public override string ToString() { return name; }
    }

    public class Skin
    {
        public string name;
        public Skin(string name) { this.name = name; }
        public string Name { get { return name; } }
        public override string ToString() { return name; }
    }

    public class EventData
    {
        public string name;
        public EventData(string name) { this.name = name; }
        public string Name { get { return name; } }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public override string ToString() { return name; }
    }

    public class Event
    {
        public Event(EventData data) { Data = data; Int = data.Int; Float = data.Float; String = data.String; }
        public EventData Data { get; private set; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public override string ToString() { return Data.Name; }
    }

    public interface Timeline
    {
        void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
    }

    /// <summary>Events keyed at times of an animation: fires those past lastTime up to time.</summary>
    public class EventTimeline : Timeline
    {
        public float[] Frames { get; private set; }
        public Event[] Events { get; private set; }
        public EventTimeline(int frameCount) { Frames = new float[frameCount]; Events = new Event[frameCount]; }
        public int FrameCount { get { return Frames.Length; } }
        public void SetFrame(int frameIndex, float time, Event e) { Frames[frameIndex] = time; Events[frameIndex] = e; }

        public void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha)
        {
            if (firedEvents == null || Frames.Length == 0) return;
            if (lastTime > time)
            {
                // A loop wrapped: fire what is left after lastTime, then from the start.
                Apply(skeleton, lastTime, int.MaxValue, firedEvents, alpha);
                lastTime = -1f;
            }
            for (int i = 0; i < Frames.Length; i++)
                if (Frames[i] > lastTime && Frames[i] <= time) firedEvents.Add(Events[i]);
        }
    }

    public class Animation
    {
        public Animation(string name, List<Timeline> timelines, float duration) { Name = name; Timelines = timelines; Duration = duration; }
        public string Name { get; private set; }
        public List<Timeline> Timelines { get; private set; }
        public float Duration { get; set; }

        public void Apply(Skeleton skeleton, float lastTime, float time, bool loop, List<Event> events)
        {
            if (loop && Duration != 0) { time %= Duration; if (lastTime > 0) lastTime %= Duration; }
            foreach (Timeline t in Timelines) t.Apply(skeleton, lastTime, time, events, 1);
        }
        public override string ToString() { return Name; }
    }

    /// <summary>
    /// A skeleton's setup: bones, skins, events and animations. Data read from a skeleton file is exact; a placeholder
    /// (an asset without its file, as the art here is) answers each look-up with a blank of that name, made on first use.
    /// </summary>
    public class SkeletonData
    {
        /// <summary>Length in seconds of a placeholder's animations.</summary>
        public static float PlaceholderDuration = 1f;

        public string name;
        public List<BoneData> bones = new List<BoneData>();
        public List<Skin> skins = new List<Skin>();
        public Skin defaultSkin;
        public List<EventData> events = new List<EventData>();
        public List<Animation> animations = new List<Animation>();
        public bool placeholder;

        public string Name { get { return name; } set { name = value; } }
        public List<BoneData> Bones { get { return bones; } }
        public List<Skin> Skins { get { return skins; } }
        public Skin DefaultSkin { get { return defaultSkin; } set { defaultSkin = value; } }
        public List<EventData> Events { get { return events; } }
        public List<Animation> Animations { get { return animations; } }

        public static SkeletonData Placeholder(string name) { return new SkeletonData { name = name, placeholder = true }; }

        public BoneData FindBone(string boneName)
        {
            BoneData b = bones.FirstOrDefault(x => x.name == boneName);
            // spine-csharp has no placeholder mode, so its look-ups return null for unknown names
            // and never add any. It also throws ArgumentNullException on a null name, where these
            // look-ups give null.
            if (b == null && placeholder && boneName != null) { b = new BoneData(boneName, null); bones.Add(b); }
            return b;
        }
        public int FindBoneIndex(string boneName) { FindBone(boneName); return bones.FindIndex(x => x.name == boneName); }
        public Skin FindSkin(string skinName)
        {
            Skin s = skins.FirstOrDefault(x => x.name == skinName);
            if (s == null && placeholder && skinName != null) { s = new Skin(skinName); skins.Add(s); }
            return s;
        }
        public EventData FindEvent(string eventName)
        {
            EventData e = events.FirstOrDefault(x => x.name == eventName);
            if (e == null && placeholder && eventName != null) { e = new EventData(eventName); events.Add(e); }
            return e;
        }
        public Animation FindAnimation(string animationName)
        {
            Animation a = animations.FirstOrDefault(x => x.Name == animationName);
            if (a == null && placeholder && animationName != null) { a = new Animation(animationName, new List<Timeline>(), PlaceholderDuration); animations.Add(a); }
            return a;
        }
        public override string ToString() { return name ?? base.ToString(); }
    }

    /// <summary>Reads a Spine skeleton file (JSON): bones, skins, events, and each animation's length and event keys.</summary>
    public class SkeletonJson
    {
        public float Scale { get; set; } = 1;

        /// <summary>
        /// This takes the JSON text itself. spine-csharp's ReadSkeletonData with a string argument
        /// treats it as a file path, and JSON text goes in through its TextReader overload.
        /// </summary>
        public SkeletonData ReadSkeletonData(string json)
        {
            JObject root = JObject.Parse(json);
            var data = new SkeletonData();
            foreach (JObject b in (root["bones"] as JArray ?? new JArray()).OfType<JObject>())
            {
                string parent = (string)b["parent"];
                BoneData parentData = parent == null ? null : data.FindBone(parent) ?? throw new FormatException("Parent bone not found: " + parent);
                data.bones.Add(new BoneData((string)b["name"], parentData)
                {
                    x = F(b, "x", 0) * Scale, y = F(b, "y", 0) * Scale, rotation = F(b, "rotation", 0),
                    scaleX = F(b, "scaleX", 1), scaleY = F(b, "scaleY", 1),
                });
            }
            // Only skin names are kept; spine-csharp also reads each skin's attachments.
            if (root["skins"] is JObject skins)
                foreach (JProperty s in skins.Properties())
                {
                    var skin = new Skin(s.Name);
                    data.skins.Add(skin);
                    if (s.Name == "default") data.defaultSkin = skin;
                }
            if (root["events"] is JObject events)
                foreach (JProperty e in events.Properties())
                {
                    var v = e.Value as JObject ?? new JObject();
                    data.events.Add(new EventData(e.Name) { Int = (int)F(v, "int", 0), Float = F(v, "float", 0), String = (string)v["string"] });
                }
            if (root["animations"] is JObject animations)
                foreach (JProperty a in animations.Properties()) data.animations.Add(ReadAnimation(a.Name, (JObject)a.Value, data));
            return data;
        }

        static Animation ReadAnimation(string name, JObject map, SkeletonData data)
        {
            var timelines = new List<Timeline>();
            float duration = map.Descendants().OfType<JProperty>().Where(p => p.Name == "time" && p.Value.Type is JTokenType.Float or JTokenType.Integer)
                .Select(p => (float)p.Value).DefaultIfEmpty(0).Max();
            // Only event keys become timelines. Bone, slot and other keys count toward the
            // duration but are not read, so in this stub animations never move bones, unlike
            // spine-csharp.
            if (map["events"] is JArray keys && keys.Count > 0)
            {
                var timeline = new EventTimeline(keys.Count);
                int i = 0;
                foreach (JObject k in keys.OfType<JObject>().OrderBy(k => F(k, "time", 0)))
                {
                    EventData ed = data.FindEvent((string)k["name"]) ?? throw new FormatException("Event not found: " + (string)k["name"]);
                    var e = new Event(ed) { Int = (int)F(k, "int", ed.Int), Float = F(k, "float", ed.Float), String = (string)k["string"] ?? ed.String };
                    timeline.SetFrame(i++, F(k, "time", 0), e);
                }
                timelines.Add(timeline);
            }
            return new Animation(name, timelines, duration);
        }

        static float F(JObject o, string key, float def)
        {
            JToken t = o[key];
            return t == null || t.Type == JTokenType.Null ? def : (float)t;
        }
    }
}
