/*
 * Holds the button handlers for the detail screen. Each handler reads the draderex selected in
 * LogicDraderexDetailInformation at click time, then pushes or pops a logic through LogicManager.
 */
using UnityEngine;

namespace Game.Lobby
{
	// 상세 정보 : 보고 있는 디지몬의 진화/파워업/스킬업/호감도/합성 화면을 연다
	public class GUIDraderexDetailInformationEvents : MonoBehaviour
	{
		static Game.User.DraderexItem Selected()
		{
			return IManager<LogicManager>.Instance.Get2<LogicDraderexDetailInformation>().GetSelectDraderex();
		}

		public void OnClickEvolution()
		{
			LogicEvolution.PushEvolution(Selected().ID);
		}

		public void OnClickPowerUp()
		{
			Game.User.DraderexItem draderex = Selected();
			// PushGameLogic can return null, and then no unit is set.
			LogicPowerUp logic = IManager<LogicManager>.Instance.PushGameLogic<LogicPowerUp>();
			if (logic != null)
				logic.SetUnit(draderex);
		}

		public void OnClickCompose()
		{
			IManager<LogicManager>.Instance.PushGameLogic<LogicCompose>();
		}

		// 닫기 : 상세 정보를 닫고 보관함과 팀으로 돌아간다
		public void OnClickHide()
		{
			IManager<LogicManager>.Instance.PopGameLogic();
		}

		// 팀 배치 : 팀으로 돌아가 보고 있는 디지몬을 놓을 자리를 고르게 한다 (GUITeamSettingEvents.OnDraderexBatchItemSelect 처럼)
		public void OnClickTeamBatch()
		{
			// The unit is read before the pop, while the detail logic is still open. The team
			// selection is then cleared, set and shown in that order.
			Game.User.DraderexItem draderex = Selected();
			OnClickHide();
			TeamSetting team = IManager<LogicManager>.Instance.Get<TeamSetting>();
			team.SelectClear();
			team.SelectInvenDraderex = draderex;
			team.ShowPositionSelectButton();
		}

		public void OnClickFavor()
		{
			IManager<LogicManager>.Instance.PushGameLogic<LogicFavor>();
		}

		public void OnClickSkillUp()
		{
			Game.User.DraderexItem draderex = Selected();
			LogicSkillUp logic = IManager<LogicManager>.Instance.PushGameLogic<LogicSkillUp>();
			if (logic != null)
				logic.SetUnit(draderex);
		}
	}
}
