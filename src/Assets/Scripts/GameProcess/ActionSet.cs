/*
 * Tracks how far a group of actors has got through acting and through their motions, and bundles
 * the handler, the target and the basic and skill procedure pairs that combat code receives.
 * ActionCounter compares its two counters with a maximum. The maximum is either raised one step at
 * a time or set all at once by Max.
 */
using Game.Table;


namespace Game.Battle
{
	public class ActionCounter
	{
		int m_actionCount;
		int m_motionCount;
		int m_actionCountMax;

		Handler m_parent;

		public ActionCounter(Handler handler)
		{
			m_parent = handler;
		}

		public int ActionCount
		{
			get { return m_actionCount; }
		}
		public int MotionCount
		{
			get { return m_motionCount; }
		}

		public int ActionCountMax
		{
			get { return m_actionCountMax; }
		}

		public void Reset()
		{
			m_actionCount = 0;
			m_motionCount = 0;
			m_actionCountMax = 0;
		}

		public void Max()
		{
			// Max sets all three counters to one less than the handler's live actor count, so both
			// IsEnd checks are true at once. For example, 4 live actors gives 3 for each counter.
			int countMax = m_parent.GetLiveActorCount() - 1;

			m_actionCount = countMax;
			m_motionCount = countMax;
			m_actionCountMax = countMax;
		}

		public void AddCountMax()
		{
			m_actionCountMax++;
		}

		public void EndMotion()
		{
			m_motionCount++;
		}

		public void EndAction()
		{
			m_actionCount++;
		}

		public bool IsEndMotion()
		{
			// Uses exact equality, so a motion count that goes past the maximum reports false, not
			// true.
			return (m_motionCount == m_actionCountMax) ? true : false;
		}

		public bool IsEndAction()
		{
			return (m_actionCount == m_actionCountMax) ? true : false;
		}

	}

	public class ActionSet
	{
		public Handler Handler = null;
		public Handler Target = null;

		public IActionProcedure ActionProc = null;

		public IActionProcedure SkillActionProc = null;

		public IMotionProcedure MotionProc = null;
		public IMotionProcedure SkillMotionProc = null;

		/// <summary>
		/// Built in the constructor from the same handler that Handler holds, so Max reads that
		/// handler's live actors.
		/// </summary>
		public ActionCounter ActionCounter = null;								// 행동 검사 포인트

		public ActionSet(Handler handler, Handler target, IActionProcedure actionProc,
			IActionProcedure skillActionProc, IMotionProcedure motionProc, IMotionProcedure skillMotionProc)
		{
			this.Handler = handler;
			this.Target = target;
			this.ActionProc = actionProc;
			this.SkillActionProc = skillActionProc;
			this.MotionProc = motionProc;
			this.SkillMotionProc = skillMotionProc;

			this.ActionCounter = new ActionCounter(handler);
		}


	}

}
