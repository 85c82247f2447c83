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
	}
}
