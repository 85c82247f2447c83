/*
 * Collects the trial, sudden and event special dungeons that are still open and whose required
 * stage the user has cleared. InitDungeonData walks every SpecialDungeon table row and checks its
 * end time against server time. Sudden dungeons compare only the time of day, while the others
 * parse their end date and time as one full moment. Surviving dungeons are stored by dungeon
 * index, and their stages are grouped in lists under the same index. PushTrial stores a stage
 * index, default -1, on the logic instance and pushes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using Game;
using Game.User;
using Game.Table;
using Game.Lobby;

namespace Game.Lobby
{
	public class LogicTrial : GameLogicIElement
	{
		private Stage				m_selectStage = null;
		private Dictionary<int, List<Stage>>	m_stagedungeonList = new Dictionary<int, List<Stage>>();
		private Dictionary<int, SpecialDungeon> m_specialdungeonList = new Dictionary<int, SpecialDungeon>();

		public int					StageIndex { get;  set; }
		public LogicTrial()
		{
			MyLogicState = LogicState.Trail;
		}

		public Dictionary<int, List<Stage>>	StageDungeonList{ get{ return m_stagedungeonList;}}
		public Dictionary<int, SpecialDungeon> SpecialDungeonList{ get{ return m_specialdungeonList;}}
		public Stage	 SelectStage { get { return m_selectStage; } }
		/// <summary>
		/// The dungeon lists are rebuilt only from OnFirstBegin, not from OnBegin, so later entries
		/// reuse the lists built then.
		/// </summary>
		public override void OnFirstBegin()
		{
			InitDungeonData();
		}
		
		private void InitDungeonData()
		{
			Information information = IManager<UserManager>.Instance.GetInformation();
		    // Both maps are cleared first, so a rebuild never mixes in dungeons from an earlier
		    // pass.
		    m_stagedungeonList.Clear();
		    m_specialdungeonList.Clear();
		    foreach (SpecialDungeon dungeons in Manager.GetTable<SpecialDungeon>().Elements.Values)
		    {
		        if (dungeons.Stage_type == SpecialDungeon.StageType.TrialDungeon ||
		            dungeons.Stage_type == SpecialDungeon.StageType.SuddenlyDungeon ||
		            dungeons.Stage_type == SpecialDungeon.StageType.EventDungeon)
		        {
		            // When IsSuddenlyDungeon is true, only the time of day counts. A dungeon whose
		            // End_time parses to 18:30 is skipped at 19:00 on any day but kept at 18:00.
		            if (dungeons.IsSuddenlyDungeon())
		            {
		                TimeSpan endtime = TimeSpan.Parse(dungeons.End_time);
		                TimeSpan nowtime = SynchronizationTime.GetSysDate().TimeOfDay;
		                if (nowtime > endtime)
		                {
		                    continue;
		                }
		            }                    
		            else
		            {
		                // End_date and End_time are joined with a space and read with the pattern
		                // "yyyyMMdd H:mm" under the invariant culture; ParseExact throws
		                // FormatException for a row that does not match.
		                DateTime end_datetime = DateTime.ParseExact(string.Format("{0} {1}", dungeons.End_date, dungeons.End_time), "yyyyMMdd H:mm", CultureInfo.InvariantCulture);
		                DateTime serverdatetime = SynchronizationTime.GetSysDate();
		                if (serverdatetime > end_datetime)
		                    continue;
		            }

		            Stage dungeonStage = Manager.Get<Stage>(dungeons.StageID);
		            if (dungeonStage == null)
		                continue;

		            // Dungeons whose stage's ReqStage is not among the user's cleared maps stay
		            // hidden.
		            if (!information.ClearMaps.ContainsKey(dungeonStage.ReqStage))
		            {
		                continue;
		            }

		            // Each dungeon index is added once, and a later row with the same index
		            // appends its stage to the existing list instead of replacing it.
		            if (!m_specialdungeonList.ContainsKey(dungeons.Index))
		                m_specialdungeonList.Add(dungeons.Index, dungeons);

		            if (!m_stagedungeonList.ContainsKey(dungeons.Index))
		            {
		                List<Stage> stagelist = new List<Stage>();
		                stagelist.Add(dungeonStage);
		                m_stagedungeonList.Add(dungeons.Index, stagelist);
		            }
		            else
		            {
		                List<Stage> stagelist = m_stagedungeonList[dungeons.Index];
		                stagelist.Add(dungeonStage);
		                m_stagedungeonList[dungeons.Index] = stagelist;
		            }
		        }
		    }
		}
		public override void OnBegin()
		{
			GetGUIElement<GUITrial>();
		}
		public override void OnUpdate()
		{
			
		}
		public override void OnEnd()
		{
			RemoveGUIElement();
		}
		public void Show()
		{
		}

		public void Hide()
		{
		}

		/// <summary>
		/// Returns the first Trial row, in table enumeration order, whose Index is not in
		/// ClearMaps, or null when every row is cleared.
		/// </summary>
		private Trial findCurrentTrial()
		{
			Information importInformations = this.UserManager.Get<Information>();

			Game.Table.Table table = Game.Table.Manager.GetTable<Trial>();
			foreach( Game.Table.ITableItem key in table.Elements.Values )
			{
				Trial information_ = key as Trial;
				if (!importInformations.ClearMaps.ContainsKey(information_.Index))
				{
						return information_;
				}
			}
			return null;
		}

		#region static
		public static void PushTrial(int stageindex = -1)
		{
			LogicTrial logic = IManager<LogicManager>.Instance.Get2<LogicTrial>();
			logic.StageIndex = stageindex;
			IManager<LogicManager>.Instance.PushGameLogic<LogicTrial>(logic, true);
		}
		#endregion static
	}
}
