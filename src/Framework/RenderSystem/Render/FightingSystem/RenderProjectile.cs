/*
 * Supplies pooled projectile objects parented under this element and starts their Spine animation
 * through the Projectile component. Play loads the skeleton asset named by the projectile record's
 * AnimationPath on every call and passes the facing and the hit and end callbacks through
 * unchanged. OnBegin creates the pool and OnEnd drops it, so pooling only works between the two
 * calls.
 */
using UnityEngine;
using Game.Effect;
using Game.Table;
using TORROVEL;

namespace Game.Battle
{
	public class RenderProjectile : GameRenderIElement
	{
		public GameObject EXT_TargetProjectile = null;

		private PrefabPool m_prefabPool = null;

		public GameObject Clone()
		{ 
			GameObject gameObject = m_prefabPool.Request();
			gameObject.transform.parent = this.transform;
			return gameObject;
		}

		public GameObject Play(Game.Table.Projectile projectileData, string animationName,
		                       float direction = 1.0f, System.Action hitCallBack = null, System.Action endCallBack = null)
		{
			GameObject gameObject = Clone();
			// In Projectile.Load a negative direction mirrors the sprite horizontally, while the
			// default 1.0 leaves it unmirrored.
			Play(gameObject, projectileData.AnimationPath, animationName, direction, hitCallBack, endCallBack);
			return gameObject;
		}

		public void Play(GameObject gameobject, string path, string animationName,
		                 float direction, System.Action hitCallBack, System.Action endCallBack)
		{
			SkeletonDataAsset skelDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
			Projectile projectile = gameobject.GetComponent<Projectile>();
			projectile.Load(skelDataAsset, animationName, direction, hitCallBack, endCallBack);
		}

		public void Return(GameObject clone)
		{
			m_prefabPool.Return(clone);
		}

		public override void OnBegin()
		{
			m_prefabPool = new PrefabPool(EXT_TargetProjectile, null, null, null, true);
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
			EXT_TargetProjectile = null;
			m_prefabPool = null;
		}
	}
}
