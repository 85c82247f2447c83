/*
 * Base for timed directing steps. Create stores an optional end callback and calls OnCreate. Begin
 * records Time.time, which subclasses subtract from to get elapsed time, and then calls OnBegin.
 * End runs the callback before OnEnd. The default OnUpdate finishes at once.
 */
using UnityEngine;

namespace Game.Directing
{
	public class IElement
	{
		public enum E_Result
		{
			End,
			Progress,
		}
		
		protected float	m_beginTime;
		
		protected System.Action m_endDelegate;
		
		public IElement()
		{}
		
		public void Create()
		{
			OnCreate();
		}
		
		public void Create(System.Action endDelegate)
		{
			SetDelegate(endDelegate);
			
			OnCreate();
		}
		
		public void SetDelegate(System.Action endDelegate)
		{
			m_endDelegate = endDelegate;
		}
		
		public void Begin()
		{
			m_beginTime = Time.time;
			OnBegin();
		}
		
		public void End()
		{
			if(m_endDelegate != null)
				m_endDelegate();
			
			OnEnd();
		}
		
		public virtual void OnCreate()
		{}
		
		public virtual void OnBegin()
		{}
		
		public virtual void OnEnd()
		{}
		
		public virtual E_Result OnUpdate()
		{ return E_Result.End; }
	}
}
