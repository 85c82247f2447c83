/*
 * Runs all children at once as a single element. It begins them together, updates every child on
 * each tick, and reports End only once no child returns Progress. It then ends all children
 * together. A child that finishes early keeps being updated until the whole group ends.
 */
using System.Collections.Generic;

namespace Game.Directing
{
	public class UnSortGroupDirecting : IElement
	{
		private List<IElement> m_directings = new List<IElement>();

		public UnSortGroupDirecting()
		{}

		public void Add(IElement item)
		{
			m_directings.Add(item);
		}

		public override void OnCreate()
		{
			foreach(IElement directing in m_directings)
				directing.Create(null);
		}
		
		public override void OnBegin()
		{
			foreach(IElement directing in m_directings)
				directing.Begin();
		}
		
		public override void OnEnd()
		{
			foreach(IElement directing in m_directings)
				directing.End();
		}
		
		public override E_Result OnUpdate()
		{
			E_Result result = E_Result.End;
			
			foreach(IElement directing in m_directings)
				if(directing.OnUpdate() == E_Result.Progress)
					result = E_Result.Progress;

			return result;
		}
	}
}
