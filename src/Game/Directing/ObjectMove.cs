/*
 * Moves an object in a straight line from start to end over moveTime seconds, measured from the
 * Time.time that Begin recorded. Each update lerps by elapsed/moveTime, and once that reaches 1 it
 * snaps to end and reports End. For example, with moveTime 2 and 0.5 s elapsed, the object is 25%
 * of the way along.
 */
using UnityEngine;

namespace Game.Directing
{
	public class ObjectMove : IElement
	{
		private GameObject  m_moveObject;
		private Vector2		m_start = Vector2.zero;
		private Vector2		m_end = Vector2.zero;
		private float		m_moveTime;

		bool  m_isLocal = false;

		public ObjectMove(GameObject moveObject, Vector2 start, Vector2 end, float moveTime, bool isLocal= false)
		{
			m_moveObject	= moveObject;
			m_start			= start;
			m_end			= end;
			m_moveTime		= moveTime;
			m_isLocal		= isLocal;
		}

		public override void OnCreate()
		{}

		public override void OnBegin()
		{
			m_moveObject.transform.position = m_start;
		}

		public override void OnEnd()
		{}

		public override E_Result OnUpdate()
		{
			float elapsed = Time.time - m_beginTime;
			float amount = elapsed / m_moveTime;

			if(amount >= 1.0f)
			{
				setPosition(m_end);
				return E_Result.End;
			}

			setPosition(Vector3.Lerp(m_start, m_end, amount));

			return E_Result.Progress;
		}

		private void setPosition(Vector3 pos)
		{
			if(m_isLocal)
			{
				m_moveObject.transform.localPosition = pos;
			}
			else
			{
				m_moveObject.transform.position = pos;
			}
		}
	}
}
