/*
 * Holds team setup data: a slot and unit index pair, a list wrapper for those pairs, and change
 * flags and leader IDs for five teams.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Table;
using ClientCommon;

namespace Game.Lobby
{
	public struct CurUnitInfo
	{
		public int m_nSlotIndex;
		public int m_nDraderexIndex;

		public CurUnitInfo(int nSlotIndex, int nDraderexIndex)
		{
			m_nSlotIndex = nSlotIndex;
			m_nDraderexIndex = nDraderexIndex;
		}
	}

	public class CurUnitInfoList
	{
		public CurUnitInfoList()
		{
			m_CurUnitInfoList = new List<CurUnitInfo>();
		}

		public List<CurUnitInfo> m_CurUnitInfoList { get; set; }
	}

	///<summary>
	///
	/// 팀세팅 저장 리스트
	///
	///</summary>
	public class TeamSettingRegistData
	{
		int m_teamIndex;
	    /// <summary>
	    /// Both arrays have five entries indexed by team number; SelectTeamIndex is stored without
	    /// a range check.
	    /// </summary>
	    public bool[] IsUpdateTeam = new bool[5]; //변경 된 파티 번호 저장용
		public long[] m_leaderIDList = new long[5];
		
		public int SelectTeamIndex
		{ 
			get 
			{
				return m_teamIndex;
			}
			set
			{
				m_teamIndex = value;
			}
		}
	}
}
