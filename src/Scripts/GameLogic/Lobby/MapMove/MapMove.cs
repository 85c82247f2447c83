/*
 * Moves a point along a chain of straight segments at constant speed. Callers queue segments with
 * Add, start them with Start, then call Update every frame to get the current position. The moving
 * callback fires as each segment begins, and the end callback fires once the last segment
 * finishes. After that the queue is cleared.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;
using SampleClassLibrary;
using Game.Table;
using Game.GUI;

namespace Game.Lobby
{
	public class MapMove
	{
		private List<MoveData>					m_moveList					= new List<MoveData>();
		private Action<MoveData>				m_endDelegate				= null;
		private Action<MoveData>				m_moving					= null;
		
		private int								m_offset					= 0;
		private MoveData						m_currentData				= null;
		private float							m_speed						= 0.0f;

		public MapMove()
		{
		}

		public bool IsMoving()
		{
			return m_currentData == null ? false : true;
		}
		
		public void Add(Vector2 start, Vector2 end)
		{
			MoveData data				= new MoveData();
			data.Start					= start;
			data.End					= end;
			
			m_moveList.Add(data);
		}

		/// <summary>
		/// Segments must be added before this call, because it starts the first one at once.
		/// </summary>
		public void Start(float speed, Action<MoveData> moving, Action<MoveData> endDelegate)
		{
			m_endDelegate				= endDelegate;
			m_moving					= moving;
			m_offset					= 0;
			m_speed						= speed;

			MoveData data				= getData(m_offset);
			execute(data);
		}

		/// <summary>
		/// Returns false with a zero position both when no move is active and on the frame the last
		/// segment ends. Callers should not apply that position.
		/// </summary>
		public bool Update(out Vector2 outPosition)
		{
			outPosition					= Vector2.zero;

			if(m_currentData == null)
				return false;

			// EndTime holds the segment's duration. For example, going from (0,0) to (10,0) at
			// speed 5 takes 2 seconds, and after 1 second progress is 0.5, giving (5,0).
			float progress				= (Time.time - m_currentData.StartTime) / m_currentData.EndTime;
			if(progress >= 1.0f)
			{
				MoveData data			= nextData();
				if(data == null)
				{
					if(m_endDelegate != null)
						m_endDelegate(m_currentData);
					
					m_currentData		= null;
					m_moveList.Clear();
					return false;
				}
				else
				{
					execute(data);
					// Recurses so the frame's position comes from the newly started segment,
					// measured from its fresh start time.
					return Update(out outPosition);
				}
			}

			outPosition					= Vector2.Lerp(m_currentData.Start, m_currentData.End, progress);
			return true;
		}

		private MoveData getData(int offset)
		{
			if(offset >= m_moveList.Count)
				return null;

			return m_moveList.ElementAt(offset);
		}

		private MoveData nextData()
		{
			return getData(++m_offset);
		}

		private void execute(MoveData moveData)
		{
			m_currentData				= moveData;

			float distance				= Vector2.Distance(m_currentData.Start, m_currentData.End);
			// Duration is distance over speed, so speed is in world units per second of Time.time.
			float endTime				= distance / m_speed;

			moveData.StartTime			= Time.time;
			moveData.EndTime			= endTime;

			m_moving(moveData);
		}
		
		public class MoveData
		{
			public Vector2				Start						= Vector2.zero;
			public Vector2				End							= Vector2.zero;
			public float				StartTime					= 0.0f;
			public float				EndTime						= 0.0f;
		}
	}
}
