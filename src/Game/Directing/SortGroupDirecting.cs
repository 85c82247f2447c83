/*
 * Runs its children one after another as a single element. All children are created along with the
 * group. Each child is begun when it is reached and ended when its OnUpdate returns End. The group
 * returns Progress on the tick a child ends, so it reports End one update after the last child
 * finishes.
 */
using System.Linq;
using System.Collections.Generic;

namespace Game.Directing
{
	public class SortGroupDirecting : IElement
	{
		private List<IElement> m_directings = new List<IElement>();
		private IElement	m_select;
		private int m_progress;
		

		public SortGroupDirecting()
		{}

		public void Add(IElement item)
		{
			m_directings.Add(item);
		}

		public void AddFirst(IElement item)
		{
			m_directings.Insert(0, item);
		}

		public override void OnCreate()
		{
			foreach(IElement directing in m_directings)
				directing.Create();
		}

		public override void OnBegin()
		{}

		public override void OnEnd()
		{}

		public override E_Result OnUpdate()
		{
			if(m_progress >= m_directings.Count)
				return E_Result.End;

			if(m_select == null)
			{
				m_select = m_directings.ElementAt(m_progress);
				m_select.Begin();
			}

			if(m_select.OnUpdate() == E_Result.End)
			{
				m_select.End();
				m_select = null;
				m_progress++;
			}
			
			return E_Result.Progress;
		}
	}
}
