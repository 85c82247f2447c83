/*
 * Pools particle emitter prefabs by prefab name and hands out pooled instances with their emission
 * simulated from time zero. Each instance the pool creates through CreateDelegate is parented
 * under this manager's object.
 */
using UnityEngine;
using TORROVEL;
using System.Collections.Generic;

namespace Game
{
	public class ParticleEmitterManager : SingleMonoBehaviour<ParticleEmitterManager>
	{
        public int Layer;
		public GameObject[] EXT_Particles;
		private Dictionary<string, PrefabPool> m_pools;
		
		// Use this for initialization
		void Awake()
		{
			CreateInstance(this);

			// 파티클을 등록합니다
			m_pools = new Dictionary<string, PrefabPool>();

			if( EXT_Particles == null )
				return;
			
			for( int i=0;i<EXT_Particles.Length;++i )
			{
				if( EXT_Particles[i] == null )
					continue;

				PrefabPool pool = new PrefabPool(EXT_Particles[i], CreateDelegate, RequestDelegate, ReturnDelegate, true);
				// Keys are prefab names, so two prefabs with the same name make Add throw.
				m_pools.Add(EXT_Particles[i].name, pool);
			}
		}
		
		public GameObject Play(string name)
		{
			// Unknown names return null instead of an instance.
			if( !m_pools.ContainsKey(name) )
				return null;

			GameObject go = m_pools[name].Request();
			go.GetComponent<ParticleEmitter>().Simulate(0f);
			return go;
		}
		
		public void CreateDelegate(GameObject obj)
		{
			obj.transform.parent = gameObject.transform;
		}
		
		public void RequestDelegate(GameObject obj)
		{
		}
		
		public void ReturnDelegate(GameObject obj)
		{
		}
	}
}
