/*
 * Handles the stage start and stage end responses. A successful start stores the stage stamina
 * count and carat, switches Relation.Manager out of PvP mode with the received token, and loads
 * the puzzle scene. A successful end stores money, rank and experience, sends a new battle-status
 * request, and then fills the reward GUI if one is open.
 */
using Share.Packet;
using StoC = Share.Packet.StoC;
using Game.User;
using Game.Lobby;

namespace Game.Network
{
	public class StagePacket : IHttpReceive
	{
		public StagePacket() : base()
		{
		}

		public override void OnRegist(Http manager)
		{
			manager.AddReceive<StoC.StageStart>("/Stage/Start", this.OnStageStart);
			manager.AddReceive<StoC.StageEnd>("/Stage/End", this.OnStageEnd);
		}

		// 스테이지 시작 허락 : 남은 행동력과 카라트를 받고 전투 씬으로
		public void OnStageStart(StoC.StageStart packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Information info = UserManager.Instance.Get<Information>();
			info.StaminaContainer.SetStaminaCountOnly(Share.Const_Stamina.E_StaminaType.STAGE_STAMINA, packet.StaminaCount);
			info.SetUserInfo(packet.CurrentCarat, E_InformationType.Carat);
			Relation.Manager.Instance.IsPvPMode = false;
			Relation.Manager.Instance.SetPvEEventInfo(packet.Token);
			SceneManager.Instance.ChangeScene(E_Scene.Puzzle, true);
		}
	
		// 스테이지 결과 : 골드, 랭크, 경험치를 갱신하고 결과 화면에 얻은 골드와 경험치를 보인다
		public void OnStageEnd(StoC.StageEnd packet)
		{
			if (packet.ErrorCode != Share.E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Information info = UserManager.Instance.Get<Information>();
			// The rank before the update is kept so the reward GUI can show the old and new rank,
			// for example 12 to 13.
			int rank = info.Rank;
			info.SetUserInfo(packet.Money, E_InformationType.Money);
			info.SetUserInfo(packet.Rank, E_InformationType.Rank);
			info.SetUserInfo(packet.Exp, E_InformationType.Exp);
			// 클리어한 스테이지와 행동력을 다시 받는다(UserPacket.OnBattleStatus)
			Http.Instance.Send(new Share.Packet.CtoS.UserBattleStatus(), true, null);

			Game.Battle.GUIGameReward uiReward = IManager<GUIManager>.Instance.GetGUIElement<Game.Battle.GUIGameReward>();
			// The stored values and the status request are handled before this check, so they
			// happen even when no reward GUI is shown.
			if (uiReward == null)
				return;
			// The growth row for the new rank gives the experience needed. When no row exists,
			// Max(1, Exp) is used as the maximum so it is never zero; for example, an Exp of 0
			// gives 1.
			Game.Table.UserGrowth growth = Game.Table.Manager.Get<Game.Table.UserGrowth>(packet.Rank);
			uiReward.SetMoney(packet.GetMoney);
			uiReward.SetRank(rank, packet.Rank);
			uiReward.SetEXP(packet.Exp, growth == null ? System.Math.Max(1, packet.Exp) : growth.NeedExp, packet.GetExp);
		}
	}
}
