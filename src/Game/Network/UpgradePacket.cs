/*
 * Applies each successful draderex upgrade response to the user's inventory, their money and the
 * matching lobby logic. Power-up removes the material draderex, sets the new PowerUp stage and
 * money, then notifies LogicPowerUp. Skill-up sets money and passes the new skill level to
 * LogicSkillUp. Love-point-up removes the used material and updates the love point, then either
 * sends the next queued gift or ends the sending run and refreshes the list. Level-up and skill
 * reset only report a failing code.
 */
using System;
using Game;
using Share;
using Share.Packet;

namespace Game.Network
{
	/// <summary>
	/// 드라덱스 레벨업/강화/스킬 결과 수신
	/// (레벨업/스킬 초기화는 결과 코드만 확인한다)
	/// </summary>
	public class UpgradePacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.DraderexLevelUp, new Action<ServerError>(OnResult));
			manager.AddReceive(UrlCollection.DraderexPowerUp, new Action<Share.Packet.StoC.DraderexPowerUp>(OnPowerUp));
			manager.AddReceive(UrlCollection.DraderexSkillUp, new Action<Share.Packet.StoC.DraderexSkillUp>(OnSkillUp));
			manager.AddReceive(UrlCollection.DraderexSkillReset, new Action<Share.Packet.StoC.DraderexSkillReset>(OnResult));
			manager.AddReceive(UrlCollection.LovePointUp, new Action<Share.Packet.StoC.LovePointUp>(OnLovePointUp));
		}

		// 강화 : 재료 드라덱스는 사라지고 단계와 보유 머니가 응답대로 바뀐다
		public void OnPowerUp(Share.Packet.StoC.DraderexPowerUp packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Game.Lobby.Inventory inventory = LogicManager.Instance.Get<Game.Lobby.Inventory>();
			// The material is removed through the lobby Inventory logic, while the target is read
			// from the user Inventory on the next line.
			inventory.RemoveItem(E_Type.DRADEREX, packet.UseDraderexID);
			Game.User.DraderexItem draderex = UserManager.Instance.Get<Game.User.Inventory>().GetItem(E_Type.DRADEREX, packet.DraderexID) as Game.User.DraderexItem;
			// The cast result is used without a null check, so DraderexID must name a draderex in
			// the user inventory; the same holds in OnLovePointUp.
			draderex.PowerUp = packet.PowerUp;
			UserManager.Instance.GetInformation().SetUserInfo(packet.Money, Game.Lobby.E_InformationType.Money);
			LogicManager.Instance.Get2<Game.Lobby.LogicPowerUp>().PowerUpSuccess(packet.PowerUp);
		}

		// 스킬 레벨업 : 올라간 레벨과 보유 머니가 응답대로 바뀐다
		public void OnSkillUp(Share.Packet.StoC.DraderexSkillUp packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			UserManager.Instance.GetInformation().SetUserInfo(packet.Money, Game.Lobby.E_InformationType.Money);
			LogicManager.Instance.Get2<Game.Lobby.LogicSkillUp>().SetSkillUp(packet.SkillIndex, packet.SkillLevel);
		}

		// 호감도 : 쓴 아이템은 사라지고 호감도가 응답대로 바뀐다. 고른 선물이 남았으면 다음 것을 보낸다
		public void OnLovePointUp(Share.Packet.StoC.LovePointUp packet)
		{
			Game.Lobby.LogicFavor logic = LogicManager.Instance.Get2<Game.Lobby.LogicFavor>();
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				// IsSendFavorList is reset on failure, so the queued gift sending stops there.
				logic.IsSendFavorList = false;
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}
			Game.User.Inventory inventory = UserManager.Instance.Get<Game.User.Inventory>();
			inventory.RemoveItem(E_Type.MATERIAL, packet.ItemID);
			Game.User.DraderexItem draderex = inventory.GetItem(E_Type.DRADEREX, packet.DraderexID) as Game.User.DraderexItem;
			draderex.LovePoint = packet.LovePoint;
			draderex.UpdateLovePointValue();

			// While gifts remain in the send list, the next packet is sent and the refresh waits;
			// the list is refreshed only after the last response.
			if (logic.GetSendfavorList().Count > 0)
			{
				logic.SendFavorPacket();
				return;
			}
			logic.IsSendFavorList = false;
			logic.RefreshList(draderex);
		}

		public void OnResult(IStoCPacket packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}
	}
}
