/*
 * Waits and does nothing else: it reports Progress until waitTime seconds have passed since Begin
 * and then End, so inside a sequence it delays the next step.
 */
using UnityEngine;

namespace Game.Directing
{
	public class ObjectWait : IElement
	{
		private float m_waitTime;
		
		
		public ObjectWait(float waitTime)
		{
			m_waitTime	= waitTime;
		}
		
		public override void OnCreate()
		{}
		
		public override void OnBegin()
		{}
		
		public override void OnEnd()
		{}
		
		public override IElement.E_Result OnUpdate()
		{
			float elapsed = Time.time - m_beginTime;
			
			return elapsed >= m_waitTime ? E_Result.End : E_Result.Progress;
		}
	}
}
