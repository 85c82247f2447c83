// Stand-in for the Unity engine's particle systems: a blank system (no particles, duration 0, not looping unless set)
// plays from Play until its duration and lifetime have passed; nothing is drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool playing, paused;
        float startedAt, pausedTime;
        public float duration { get; set; }
        public float startLifetime { get; set; }
        public float startDelay { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public int particleCount { get { return 0; } }
        public float time { get { return !playing ? 0f : paused ? pausedTime : (Time.time - startedAt) * playbackSpeed; } set { startedAt = Time.time - value / (playbackSpeed == 0 ? 1f : playbackSpeed); pausedTime = value; } }
        public bool isPlaying { get { return playing && !paused && (loop || time <= startDelay + duration + startLifetime); } }
        public bool isPaused { get { return playing && paused; } }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return withChildren ? System.Array.Exists(Children(), p => p.isPlaying) : isPlaying; }

        ParticleSystem[] Children() { return gameObject.GetComponentsInChildren<ParticleSystem>(true); }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? Children() : new[] { this })
            {
                // A paused system has isPlaying false, so Play restarts its clock from zero,
                // whereas Unity resumes from the paused time.
                if (!p.playing || !p.isPlaying) p.startedAt = Time.time;
                p.playing = true; p.paused = false;
            }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in withChildren ? Children() : new[] { this }) { p.playing = false; p.paused = false; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem p in withChildren ? Children() : new[] { this }) if (p.playing && !p.paused) { p.pausedTime = p.time; p.paused = true; } }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        /// <summary>
        /// Emit adds nothing and starts nothing here, unlike Unity, which spawns the particles at
        /// once.
        /// </summary>
        public void Emit(int count) { }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in withChildren ? Children() : new[] { this })
            {
                float at = restart ? t : p.time + t;
                p.playing = true; p.paused = true; p.pausedTime = at;
            }
        }
    }

    /// <summary>The legacy particle emitter: it keeps whether it emits; a blank one holds no particles.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public bool enabled { get; set; } = true;
        public int particleCount { get { return 0; } }
        public float minEnergy { get; set; }
        public float maxEnergy { get; set; }
        public void Emit() { }
        public void Emit(int count) { }
        public void Simulate(float deltaTime) { }
        public void ClearParticles() { }
    }
}
