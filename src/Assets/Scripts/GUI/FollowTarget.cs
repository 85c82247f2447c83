/*
 * Keeps this UI object over a world-space target. It projects the target through the game camera
 * into viewport space, maps that back out through the UI camera, then snaps the result to whole
 * local units and adds the offsets.
 */
using UnityEngine;

namespace Game.GUI
{
	public class FollowTarget : MonoBehaviour
	{
		private Transform	m_target;
		private Camera		m_gameCamera;
		private Camera		m_uiCamera;
		
		private float		m_revisionX;
		private float		m_revisionY;
		private Vector2	   m_position = Vector2.zero;
		
		public Transform Target
		{
			get { return m_target; }
			set { m_target = value; }
		}
		
		public Camera GameCamera
		{
			get { return m_gameCamera; }
			set { m_gameCamera = value; }
		}
		
		public Camera UICamera
		{
			get { return m_uiCamera; }
			set { m_uiCamera = value; }
		}
		
		public float RevisionX
		{
			get { return m_revisionX; }
			set { m_revisionX = value; }
		}
		
		public float RevisionY
		{
			get { return m_revisionY; }
			set { m_revisionY = value; }
		}

		/// <summary>
		/// Offset added to the target's Y position.
		/// </summary>
		public float FixPosY
		{
			get;
			set;
		}

		/// <summary>
		/// A missing camera is looked up by layer. This reads m_target, so Target must be set
		/// before Start when GameCamera is not.
		/// </summary>
		public void Start()
		{
			if(m_gameCamera == null)
				m_gameCamera = NGUITools.FindCameraForLayer(m_target.gameObject.layer);
			
			if(m_uiCamera == null)
				m_uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		
		public void Update()
		{
			// With no target, the last stored position is reused, and it starts at the origin.
			if(null != m_target)
			{
				m_position = m_target.position;
				m_position.y += FixPosY;
			}
			
			Vector3 pos = m_gameCamera.WorldToViewportPoint(m_position);
			transform.position = m_uiCamera.ViewportToWorldPoint(pos);
			
			pos = transform.localPosition;
			// Each coordinate is floored before the offset is added, so 12.7 plus 0.5 gives 12.5.
			pos.x = Mathf.FloorToInt(pos.x) + RevisionX;
			pos.y = Mathf.FloorToInt(pos.y) + RevisionY;
			pos.z = 0;
			
			transform.localPosition = pos;
		}
	}
}
