/*
 * Runs the lobby screen that shows one Draderex in detail, made of a GUI panel and a rendered unit
 * model. PushDraderexDetailInformation stores the item and then pushes this logic. OnBegin then
 * fetches the panel and the renderer and passes the stored item to SetDraderexInformation. That
 * call loads the model, fills the panel and sets the team-setting button. The item must be stored
 * before the push, because OnBegin reads its Data straight away.
 */
using Game.User;
using System;
using System.Linq;
using UnityEngine;

namespace Game.Lobby
{
	public class LogicDraderexDetailInformation : GameLogicIElement
	{
		private GUIDraderexDetailInformation m_uiDraderexInfo;
		private RenderDraderexDetailUnit m_render;
		private GUISkillToolTip m_uiTooltip;

		private Game.User.DraderexItem m_selectDraderex;
		public Game.User.DraderexItem SelectDraderex
		{
			private get { return m_selectDraderex; }
			set { m_selectDraderex = value; }
		}

		public LogicDraderexDetailInformation()
		{
			MyLogicState = LogicState.DraderexDetailInformation;
		}

		public void SetToolTip(float fdiffX, float fdiffY, string strSkillType, string strDesc, string strSkillName, string strSkillTurn)
		{
			// The tooltip element is fetched only when first needed. HideSkillTooltip drops the
			// reference, so the next call here fetches it again.
			if (null == m_uiTooltip)
			{
				m_uiTooltip = GetGUIElement<GUISkillToolTip>(-1, string.Empty);
			}
			m_uiTooltip.SetToolTip(fdiffX, fdiffY, strSkillType, strDesc, strSkillName, strSkillTurn);
		}
		public void HideSkillTooltip()
		{
			if (null != m_uiTooltip)
			{
				m_uiTooltip.HideTooltip();
				m_uiTooltip = null;
			}
		}
		public bool IsDisable()
		{
			// Reads the panel that OnBegin fetched, so this must not be called before the logic
			// has begun.
			return m_uiDraderexInfo.IsDisable;
		}

		public void ShowTeamLeader(bool bShow, int nIndex)
		{
			m_uiDraderexInfo.ShowTeamLeader(bShow, nIndex);
		}

		public void Show()
		{
			m_uiDraderexInfo.Show();
			m_render.Show();
		}

		public void Hide()
		{
			m_uiDraderexInfo.Hide();
			m_render.Hide();
		}

		public void SetDraderexInformation(Game.User.DraderexItem draderex)
		{
			m_selectDraderex = draderex;
			m_render.ShowSelectDraderex(draderex.Data.UnitPath);
			m_uiDraderexInfo.SetDraderexInformation(draderex);
			// Must run after m_selectDraderex is assigned above, because CheckTeamSetting reads
			// its ID.
			CheckTeamSetting();
		}

		public void SetSelectDraderex(Game.User.DraderexItem draderex)
		{
			m_selectDraderex = draderex;
		}

		public Game.User.DraderexItem GetSelectDraderex()
		{
			return m_selectDraderex;
		}

		public override void OnBegin()
		{
			m_uiDraderexInfo = GetGUIElement<GUIDraderexDetailInformation>(-1, string.Empty);
			m_render = RenderManager.Get<RenderDraderexDetailUnit>();

			SetDraderexInformation(m_selectDraderex);
		}

		public override void OnUpdate()
		{

		}

		public override void OnDefaultEnd()
		{
			// Only the model is hidden here and the panel stays. OnEnd hides the model and also
			// removes the panel. The null check covers an end that comes before OnBegin has set
			// the renderer.
			if (m_render != null)
			{
				m_render.Hide();
			}
		}

		public override void OnEnd()
		{
			if (m_render != null)
			{
				m_render.Hide();
			}
			RemoveGUIElement();
		}

		private void CheckTeamSetting()
		{
			// The button state is built from the item's ID, whether TeamSetting has it selected,
			// and the unit table's TeamsetAble flag. If any lookup fails, the method returns and
			// leaves the button as it was.
			if (null == m_uiDraderexInfo)
				return;
			Game.User.Inventory currentInven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			if (null == currentInven)
				return;
			Game.User.DraderexItem userDraderex = currentInven.GetItem(Share.E_Type.DRADEREX, m_selectDraderex.ID) as Game.User.DraderexItem;
			if (null == userDraderex)
				return;

			Game.Table.Unit unitTable = Game.Table.Manager.Get<Game.Table.Unit>(userDraderex.Data.Index);
			if (null == unitTable)
				return;

			TeamSetting teamInfo = IManager<LogicManager>.Instance.Get<TeamSetting>();
			m_uiDraderexInfo.SetActiveTeamSettingButton(m_selectDraderex.ID, teamInfo.IsSelect(m_selectDraderex.ID), unitTable.TeamsetAble);
		}

		public static void PushDraderexDetailInformation(Game.User.DraderexItem draderex)
		{
			LogicDraderexDetailInformation logic = IManager<LogicManager>.Instance.Get2<LogicDraderexDetailInformation>();
			// The item is stored before the push because OnBegin passes it on right away.
			logic.SetSelectDraderex(draderex);
			IManager<LogicManager>.Instance.PushGameLogic(logic, true);
		}
	}
}
