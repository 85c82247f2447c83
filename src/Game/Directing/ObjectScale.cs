/*
 * Scales an object uniformly from min to max over scaleTime seconds. Begin sets the scale to min.
 * Each update lerps by elapsed/scaleTime and snaps to max and ends once that reaches 1. For
 * example, with min 0, max 1 and scaleTime 0.5, a quarter second in gives a scale of 0.5.
 */
using UnityEngine;

namespace Game.Directing
{
	public class ObjectScale : IElement
	{
		private GameObject m_scaleObject;
		private float m_scaleTime;
		private float m_min;
		private float m_max = 1.0f;

		public ObjectScale(GameObject moveObject, float min, float max, float scaleTime)
		{
			m_scaleObject	= moveObject;
			m_scaleTime		= scaleTime;
			m_min			= min;
			m_max			= max;
		}

		public override void OnCreate()
		{}
		
		public override void OnBegin()
		{
			m_scaleObject.transform.localScale = Vector3.one * m_min;
		}
		
		public override void OnEnd()
		{}
		
		public override E_Result OnUpdate()
		{
			float elapsed = Time.time - m_beginTime;
			float amount = elapsed / m_scaleTime;

			if(amount >= 1.0f)
			{
				m_scaleObject.transform.localScale = Vector3.one * m_max;
				return E_Result.End;
			}
			
			float t = Mathf.Lerp(m_min, m_max, amount);
			m_scaleObject.transform.localScale = Vector3.one * t;

			return E_Result.Progress;
		}
	}
}
