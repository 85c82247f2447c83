/*
 * GUIPool keeps one prefab pool per integer identity, made once by Pooling and then used by
 * Request, Return and Release, which remember the last pool looked up so repeated calls on one
 * identity skip the dictionary lookup. GUISound installs a global UICamera click handler that
 * plays a sound only for buttons: the clip from their GUIClickSound, or a default clip loaded from
 * Resources.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.GUI
{
	/// <summary>
	/// 오브젝트 풀
	/// </summary>
	public class GUIPool
	{
		TORROVEL.PrefabPool m_cache;
		Dictionary<int, TORROVEL.PrefabPool> m_pools = new Dictionary<int, TORROVEL.PrefabPool>();
		/// <summary>
		/// Starts at int.MaxValue so the first call with any ordinary identity fills m_cache from
		/// m_pools.
		/// </summary>
		int m_cacheIndex = int.MaxValue;
		
		public GUIPool()
		{
		}
		
		
		public void Pooling(int identity, GameObject prefab, TORROVEL.PrefabPool.Delegate onSetting, bool autoActivate = true)
		{
			// A repeated identity keeps the first prefab and delegate; the new ones are ignored.
			if(m_pools.ContainsKey(identity)){
				return;
			}
			TORROVEL.PrefabPool pool	= new TORROVEL.PrefabPool(prefab, onSetting, null, null, autoActivate);
			m_pools.Add(identity, pool);
		}
		
		
		public GameObject Request(int identity)
		{
			// Pooling must have run for this identity, or the dictionary indexer throws
			// KeyNotFoundException.
			if(identity != m_cacheIndex){
				m_cache			= m_pools[identity];
				m_cacheIndex	= identity;
			}
			return	m_cache.Request();
		}
		
		public CompType Request<CompType>(int identity) where CompType : MonoBehaviour
		{
			return	Request(identity).GetComponent<CompType>();
		}
		
		public void Return(int identity, GameObject obj)
		{
			if(identity != m_cacheIndex){
				m_cache			= m_pools[identity];
				m_cacheIndex	= identity;
			}
			m_cache.Return(obj);
		}
		
		public void Release(int identity)
		{
			if(m_pools.ContainsKey(identity) == false){
				return;
			}		
			m_cache			= m_pools[identity];
			m_cacheIndex	= identity;
			m_cache.Release();
		}
	}

	/// <summary>
	/// gui 사운드 처리
	/// </summary>
	public class GUISound
	{
		public GUISound(){}

		/// <summary>
		/// 사운드를 붙인다.
		/// </summary>
		public static void AttachClickSound()
		{
			// Plain assignment replaces any other onClick handler instead of adding to it.
			UICamera.onClick = OnClickDelegate;
		}

		/// <summary>
		/// 클릭 사운드를 제거한다.
		/// </summary>
		public static void DetachClickSound()
		{
			UICamera.onClick = null;
		}

		/// <summary>
		/// 클릭 대리자
		/// </summary>
		/// <param name="go">Go.</param>
		public static void OnClickDelegate(GameObject go)
		{
			if( null == go.GetComponent<UIButton>() )
				return;

			GUIClickSound SoundScript =  go.GetComponent<GUIClickSound>();

			if(SoundScript != null)
			{
				if(SoundScript.audioClip)
				{
					Game.IManager<Game.Sound.Manager>.Instance.PlaySound(SoundScript.audioClip);
				}
				
				// A GUIClickSound with no clip silences the button instead of falling back to the
				// default sound.
				return;
			}
			
			AudioClip BtnSound = Resources.Load<AudioClip>("GUI/Sound/Eff_Digi_Button_1");
			Game.IManager<Game.Sound.Manager>.Instance.PlaySound(BtnSound);
		}
	}
}
