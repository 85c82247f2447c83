/*
 * Handles account option responses. A link change only reports errors. An exit request clears the
 * saved token, USN and account number and returns to the Title scene. An exit cancel pops the
 * current logic and resumes login, continuing the path LoginPacket.OnLogin starts when it pushes
 * LogicExitCancelReason.
 */
using System;
using Game;
using Game.GUI;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;

namespace Game.Network
{
	/// <summary>
	/// 계정 옵션 (계정 연동 변경, 탈퇴, 탈퇴 철회) 수신
	/// </summary>
	public class OptionPacket : IHttpReceive
	{
		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.AccountChange, new Action<StoC.AccountChange>(OnAccountChange));
			manager.AddReceive(UrlCollection.AccountExit, new Action<ServerError>(OnAccountExit));
			manager.AddReceive(UrlCollection.AccountExitCancel, new Action<ServerError>(OnAccountExitCancel));
		}

		public void OnAccountChange(StoC.AccountChange packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
			}
		}

		/// <summary>
		/// 탈퇴 신청 : 저장된 계정을 지우고 타이틀로
		/// </summary>
		public void OnAccountExit(ServerError packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			// Clears the token, USN and account number keys shared with LoginPacket. ACCOUNT_TYPE
			// is left as it was saved.
			SaveData.Instance.SetString(LoginPacket.BD_ACCESS_TOKEN, string.Empty);
			SaveData.Instance.SetString(LoginPacket.US_NUMBER, string.Empty);
			SaveData.Instance.SetInt(LoginPacket.ACCOUND_ID, 0);
			SceneManager.Instance.ChangeScene(E_Scene.Title, true);
		}

		/// <summary>
		/// 탈퇴 철회 : 사유 창을 닫고 로그인을 이어간다
		/// </summary>
		public void OnAccountExitCancel(ServerError packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			// The reason screen's logic is popped before AccountLogin is called.
			IManager<LogicManager>.Instance.PopGameLogic();
			IManager<GameLoginManager>.Instance.AccountLogin();
		}
	}
}
