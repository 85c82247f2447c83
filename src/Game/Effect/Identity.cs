/*
 * Handle for one effect play. It holds the pool key (the asset path), the pooled animation object,
 * an optional target to follow, and a position offset. Animation looks up the SkeletonAnimation on
 * every call. TargetBoneName chooses which actor point the effect Manager follows.
 */
using UnityEngine;
using Game.Table;

namespace Game.Effect
{
	public class Identity
	{
		private GameObject m_target;
		private GameObject m_animation;
		private Vector3 m_revision = Vector3.zero;
		private string m_key = string.Empty;
		
		public Identity(string key, GameObject animation, GameObject target, Vector3 revision)
		{
			m_key			= key;
			m_animation		= animation;
			m_target		= target;
			m_revision		= revision;
		}
		
		public SkeletonAnimation Animation
		{
			get
			{
				return m_animation.GetComponent<SkeletonAnimation>();
			}
		}
		
		public string Key
		{
			get { return m_key; }
		}

		public GameObject	Target
		{
			get { return m_target; }
		}

		public Vector3 Revision
		{
			get { return m_revision; }
		}
		public Vector3 Scale
		{
			set { m_animation.transform.localScale = value; }
		}

		public SKILL_OPTION_EFFECT_POS TargetBoneName
		{
			get;
			set;
		}
	}
}
