/*
 * Runs directing elements on each fixed update through the singleton IManager instance. Single
 * elements wait in a queue and run one at a time in the order they were added. Multiple elements
 * are begun as soon as they are added and then all update side by side. When an element's OnUpdate
 * returns End, UpdateItem calls its End, and the element is then removed from its list.
 * OnPrevScene drops every element without calling End.
 */
using TORROVEL;
using System.Linq;
using System.Collections.Generic;

namespace Game.Directing
{
	public class Manager : IManager<Manager>
	{
		private IElement					m_singleSelect;
		private List<IElement>				m_singleList		= new List<IElement>();
		private List<IElement>				m_multipleList		= new List<IElement>();
		private List<IElement>				m_multipleMark		= new List<IElement>();

		public Manager()
		{}

		public static void Single<Type>(Type directing) where Type : IElement
		{
            IManager<Manager>.Instance.AddSingle<Type>(directing);
		}

		public static void Multi<Type>(Type directing) where Type : IElement
		{
            IManager<Manager>.Instance.AddMultiple<Type>(directing);
		}
		
		public bool IsDirectEnd()
		{
			return (m_singleList.Count == 0 && m_multipleList.Count == 0) ? true : false;
		}

		public override void OnBegin()
		{}

		public override void OnFixedUpdate()
		{
			if(m_singleList.Count > 0)
			{
				// Begin waits until the element reaches the front of the queue, so its elapsed
				// time counts from when it starts and not from when it was queued.
				if(m_singleSelect == null)
				{
					m_singleSelect = m_singleList[0];
					m_singleSelect.Begin();
				}
				
				if(UpdateItem(m_singleSelect))
				{
					m_singleList.Remove(m_singleSelect);
					m_singleSelect = null;
				}
			}
			
			// The count is read once before the loop, so an element added by an end callback
			// during this pass waits for the next tick. Finished elements are collected and
			// removed after the loop, which keeps the indexes stable while it runs.
			for(int i = 0, max = m_multipleList.Count; i < max; i++)
			{
				IElement directing = m_multipleList.ElementAt(i);
				if(UpdateItem(directing))
					m_multipleMark.Add(directing);
			}
			
			foreach(IElement directing in m_multipleMark)
				m_multipleList.Remove(directing);
			
			m_multipleMark.Clear();
		}
		
		public override void OnEnd()
		{}

		public override void OnPrevScene()
		{
			m_singleList.Clear();
			m_singleSelect = null;
			
			m_multipleList.Clear();
			m_multipleMark.Clear();
		}

		public override void OnNextScene()
		{}

		public T AddSingle<T>(T directing) where T : IElement
		{
			m_singleList.Add(directing);
			directing.Create(null);
			
			return directing;
		}

		public T AddSingle<T>(T directing, System.Action endDelegate) where T : IElement
		{
			m_singleList.Add(directing);
			directing.Create(endDelegate);
			
			return directing;
		}
		
		public T AddMultiple<T>(T directing) where T : IElement
		{
			m_multipleList.Add(directing);
			// Begin runs inside the add call, so elapsed time counts from the call itself and not
			// from the next fixed update.
			directing.Create(null);
			directing.Begin();
			
			return directing;
		}

		public T AddMultiple<T>(T directing, System.Action endDelegate) where T : IElement
		{
			m_multipleList.Add(directing);
			directing.Create(endDelegate);
			directing.Begin();
			
			return directing;
		}

		private bool UpdateItem(IElement directing)
		{
			if(directing.OnUpdate() == IElement.E_Result.End)
			{
				directing.End();
				return true;
			}
			return false;
		}
	}
}
