/*
 * Pools particle system prefabs by name and plays an instance at a world position, under this
 * object's transform and layer. It tracks playing instances so Update can hand finished ones back
 * to their pool.
 */
using UnityEngine;
using TORROVEL;
using System.Collections.Generic;

namespace Game
{
	public class ParticleManager : SingleMonoBehaviour<ParticleManager>
	{
        public GameObject[] Particles;
        public int m_layer = 0;
        public int Layer { get { return m_layer; } set { m_layer = value; } }
	
		private Dictionary<string, PrefabPool> m_particles = new Dictionary<string, PrefabPool>();

		private List<KeyValuePair<string, ParticleSystem>> m_playing = new List<KeyValuePair<string, ParticleSystem>>();
		
		public void Awake()
		{
			CreateInstance( this );

			foreach( GameObject prefab in Particles )
			{
				if( prefab == null )
					continue;

				m_particles.Add(prefab.name, new PrefabPool(prefab, null, null, null, true));
			}
		}
		
		public void Update()
		{
			foreach( KeyValuePair<string, ParticleSystem> kvp in m_playing )
			{
				if( kvp.Value.isPlaying == false )
				{
					// Only the first stopped system is returned per frame, so several that finish
					// together are released over consecutive frames.
					m_particles[kvp.Key].Return(kvp.Value.gameObject);
					m_playing.Remove(kvp);
					return; // ITERATION INVAILED
				}
			}
		}

		public void OnDestroy()
		{
			m_playing.Clear();
			m_particles.Clear();
		}

		// -------------------------------------------
		
		public void Play(string name, Vector3 position)
		{
			if( string.IsNullOrEmpty(name) )
				return;
			
			// A name that was not registered in Awake makes the indexer throw
			// KeyNotFoundException.
			var pool = m_particles[name];
			
			GameObject go = pool.Request();
            go.layer = Layer;
            go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			go.transform.position = position;			
			
			ParticleSystem ps = go.GetComponent<ParticleSystem>();
			ps.Play(true);
			
			// The name is kept with the system so Update can find the pool to return it to.
			m_playing.Add(new KeyValuePair<string, ParticleSystem>(name, ps));
		}
	}
}
