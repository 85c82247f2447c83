/*
 * Hands out pooled drop-item objects under this element's transform and starts a Spine animation
 * on each one through its BootyShape component. OnBegin builds the pool from EXT_TargetDropItem,
 * so Clone and Play need OnBegin to have run first. Callers give objects back with Return.
 */
using TORROVEL;
using UnityEngine;

namespace Game.Battle
{
	public class RenderDropItem : GameRenderIElement
	{
		public GameObject EXT_TargetDropItem = null;
		public Vector2 EXT_RandomHeight = new Vector2( 10.0f, 50.0f );
		public Vector2 EXT_RandomDirection = new Vector2( -1.0f, 1.0f );
		public Vector2 EXT_RandomLength = new Vector2( 30.0f, 80.0f );
		public float EXT_Begin_EndTime = 0.1f;
		public float EXT_End_EndTime = 0.5f;

		public string[] EXT_AnimationName;
		public  SkeletonDataAsset EXT_skelDataAsset;

		private PrefabPool m_prefabPool = null;

		public GameObject Clone()
		{ 
			GameObject gameObject = m_prefabPool.Request();
			gameObject.transform.parent = this.transform;
			return gameObject;
		}

		public GameObject Play(string animationName)
		{
			GameObject gameObject = Clone();
			Play(gameObject, animationName);
			return gameObject;
		}

		public void Play(GameObject gameobject, string animationName)
		{
			BootyShape dropItem = gameobject.GetComponent<BootyShape>();
			dropItem.Load(EXT_skelDataAsset, animationName);
		}

		public void Return(GameObject clone)
		{
			m_prefabPool.Return(clone);
		}

		/// <summary>
		/// Maps a drop type to an entry of EXT_AnimationName: HCPOINT uses slot 0 and SKILLPOINT
		/// slot 1, so the array needs at least two entries. Any other type yields an empty string.
		/// </summary>
		public string GetAnimationName(E_DropItemType type)
		{
			string aniName = string.Empty;

			switch(type)
			{
				case E_DropItemType.HCPOINT:
					aniName = EXT_AnimationName[0];
					break;
				case E_DropItemType.SKILLPOINT:
					aniName = EXT_AnimationName[1];
					break;
			}

			return aniName;
		}

		public override void OnBegin()
		{
			m_prefabPool = new PrefabPool(EXT_TargetDropItem, null, null, null, true);
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}
	}
}
