/*
 * Keeps a list of timed events, each tied to a stage index and a start and end time. Add appends
 * without checking for duplicates, and Find returns the first entry for a stage. IsBeginEvent
 * reports the first entry whose window contains the local clock, and UpdateTimer removes entries
 * whose End has passed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.User
{
	public class SuddenlyEvent
	{
		public class Data
		{
			public System.DateTime Start;
			public System.DateTime End;
			public int StageIndex;
			public int SuddenlyEventID;

			public Data(System.DateTime start, System.DateTime end, int stageIndex, int SuddenlyEventID)
			{
				this.Start = start;
				this.End = end;
				this.StageIndex = stageIndex;
				this.SuddenlyEventID = SuddenlyEventID;
			}
		}

		public List< Data > m_datas = new List< Data >();

		public SuddenlyEvent()
		{

		}


		public Data Add(System.DateTime start , System.DateTime end , int stageIndex, int EventID)
		{
			Data data = new Data(start, end, stageIndex, EventID);
			m_datas.Add(data);
			return data;
		}

		public Data Find(int stageIndex)
		{
			foreach( Data data in m_datas )
			{
				if( data.StageIndex == stageIndex )
				{
					return data;
				}
			}
			return null;
		}

		public bool IsBeginEvent(out Data eventData)
		{
			foreach (Data data in m_datas)
			{
				// Start is inclusive and End is exclusive, judged by the local DateTime.Now rather
				// than a synchronized server time.
				if ( (System.DateTime.Compare(System.DateTime.Now, data.Start) > 0 || System.DateTime.Compare(System.DateTime.Now, data.Start) == 0 ) && System.DateTime.Compare(System.DateTime.Now, data.End) < 0)
				{
					eventData = data;
					return true;
				}
			}
			eventData = null;
			return false;
		}

		public void UpdateTimer()
		{
			// Expired entries are collected first and removed afterwards, because removing from
			// m_datas inside its own foreach would throw InvalidOperationException.
			List< Data > eventIds = new List< Data >();
			foreach (Data data in m_datas)
			{
				// An entry is kept up to and including its End time and removed only once Now is
				// later.
				if( System.DateTime.Compare( System.DateTime.Now , data.End ) <= 0 )
				{
					continue;
				}
				eventIds.Add( data );
			}

			foreach( Data data in eventIds )
			{
				Remove( data );
			}
			eventIds.Clear();
		}

		public void RemoveAll()
		{
			m_datas.Clear();
		}

		public void Remove(Data data)
		{
			if ( data == null )
				return;

			m_datas.Remove( data );
		}
	}
}
