/*
 * Plays pooled particle effects by asset path under a single "Particle Layer" object. Play loads
 * each path's prefab once into a PrefabPool, takes an instance, places it and records it with its
 * path. On each fixed tick OnFixedUpdate returns a finished instance to the pool for its path.
 * OnBegin must run before Play, because Play parents instances to the layer object that OnBegin
 * creates.
 */
using UnityEngine;
using System.Collections.Generic;
using TORROVEL;
namespace Game.Particle
{
    public class Manager : IManager<Manager>
    {
        GameObject m_particleLayer;
        Dictionary<string, PrefabPool> m_particles = new Dictionary<string, PrefabPool>();
        List<KeyValuePair<string, ParticleSystem>> m_playing = new List<KeyValuePair<string, ParticleSystem>>();
        /// <summary>
        /// Unity layer given to each requested instance; 0 is the default layer.
        /// </summary>
        public int m_layer = 0;

        public int Layer
        {
            get { return m_layer; }
            set { m_layer = value; }
        }

        public override void OnBegin()
        {
            m_particleLayer = new GameObject("Particle Layer");
            m_particleLayer.transform.parent = TopManager.transform;
        }
        public override void OnFixedUpdate()
        {
            foreach (KeyValuePair<string, ParticleSystem> pair in m_playing)
            {
                // Returns at most one finished effect per tick; the return right after Remove
                // stops the loop before the changed list is enumerated again.
                if (!pair.Value.isPlaying)
                {
                    m_particles[pair.Key].Return(pair.Value.gameObject);
                    m_playing.Remove(pair);
                    return;
                }
            }
        }
        public override void OnEnd()
        {
        }

        public override void OnPrevScene()
        {

            // Only references are dropped, so the next scene starts with no pools and no playing
            // entries.
            m_playing.Clear();
            m_particles.Clear();
        }

        public override void OnNextScene()
        {
        }

        public void Play(string path,Vector3 position)
        {
            PrefabPool prefabPool = null;
            // A null or empty path, or a prefab that fails to load, plays nothing and creates no
            // pool.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (!m_particles.ContainsKey(path))
            {
                GameObject gameObject = IManager<AssetManager>.Instance.Load<GameObject>(path);
                if (null == gameObject)
                {
                    return;
                }
                prefabPool = new PrefabPool(gameObject, null, null, null, true);
                m_particles.Add(path, prefabPool);
            }
            else
            {
                prefabPool = m_particles[path];
            }
            GameObject obj = prefabPool.Request();
            obj.layer = Layer;
            obj.transform.parent = m_particleLayer.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.position = position;
            ParticleSystem ps = obj.GetComponent<ParticleSystem>();
            // Passing true also starts the child particle systems.
            ps.Play(true);
            m_playing.Add(new KeyValuePair<string, ParticleSystem>(path, ps));
        }
    }
}
