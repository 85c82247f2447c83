// Stand-in for the Unity engine's audio: clips are blank placeholders (length 0 unless set); a source keeps its clip and
// volume and plays for the clip's length (looping: until stopped); nothing is heard.
namespace UnityEngine
{
    public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
        public bool preloadAudioData { get; set; } = true;
        public bool loadInBackground { get; set; }
        public AudioDataLoadState loadState { get; private set; } = AudioDataLoadState.Loaded;
        public bool LoadAudioData() { loadState = AudioDataLoadState.Loaded; return true; }
        public bool UnloadAudioData() { loadState = AudioDataLoadState.Unloaded; return true; }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        float startedAt, pausedAt, oneShotEnd = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        float Speed { get { return pitch == 0 ? 0f : Mathf.Abs(pitch); } }
        /// <summary>Playing: from Play until the clip's length has passed (at the pitch's speed), looping until stopped; or while a one-shot lasts.</summary>
        public bool isPlaying
        {
            get
            {
                bool main = playing && !paused && clip != null && (loop || time <= clip.length);
                return main || Time.time <= oneShotEnd;
            }
        }
        public float time
        {
            get { if (!playing) return 0f; float t = ((paused ? pausedAt : Time.time) - startedAt) * Speed; return loop && clip != null && clip.length > 0 ? t % clip.length : t; }
            set { startedAt = (paused ? pausedAt : Time.time) - (Speed == 0 ? 0 : value / Speed); }
        }
        public void Play() { if (clip == null) return; playing = true; paused = false; startedAt = Time.time; }
        /// <summary>
        /// The delay is ignored and the clip starts at once, unlike Unity, which waits that many
        /// samples at 44.1 kHz.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; paused = false; oneShotEnd = float.NegativeInfinity; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Time.time; } }
        public void UnPause() { if (paused) { startedAt += Time.time - pausedAt; paused = false; } }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        /// <summary>
        /// Only isPlaying's end moves, out by the clip's length; the clip and volumeScale are not
        /// kept, since nothing is heard.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            oneShotEnd = Mathf.Max(oneShotEnd, Time.time + (Speed == 0 ? 0 : c.length / Speed));
        }

        void OnEnable() { if (playOnAwake && clip != null) Play(); }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
