/*
 * Handles the account flow responses: pre-auth, external and email login or join, nickname
 * registration, game login and logout. On failure, each auth step calls LoginUSNFail before
 * showing the error dialog. On success, control goes back to GameLoginManager through
 * AccountCreate, AccountLogin or LoginUSNCheck. Account values are stored in SaveData under the
 * keys below and in Http's AccountID and DBIndex. OnLogin ends by requesting UserInfo, and
 * OnLogOut sets both Http values back to 0.
 */
using System;
using Game;
using Game.GUI;
using Game.User;
using Share;
using Share.Packet;
using StoC = Share.Packet.StoC;
using UnityEngine;

namespace Game.Network
{
	/// <summary>
	/// 계정 인증, 가입, 로그인 패킷 수신
	/// </summary>
	public class LoginPacket : IHttpReceive
	{
		// SaveData 키
		public const string US_NUMBER = "US_NUMBER";				// 회원번호(USN)
		public const string BD_ACCESS_TOKEN = "BD_ACCESS_TOKEN";	// 인증 토큰
		public const string ACCOUND_ID = "ACCOUND_ID";				// 게임 계정 번호
		public const string ACCOUNT_TYPE = "ACCOUNT_TYPE";			// 로그인 계정 종류 (Const_Login.E_LoginType)

		public override void OnRegist(Http manager)
		{
			manager.AddReceive(UrlCollection.PreAuth, new Action<StoC.PreAuth>(OnPreAuth));
			manager.AddReceive(UrlCollection.AnotherLogin, new Action<StoC.AnotherLogin>(OnAnotherLogin));
			manager.AddReceive(UrlCollection.JalriviaLogin, new Action<StoC.JalriviaLogin>(OnJalriviaLogin));
			manager.AddReceive(UrlCollection.JalriviaJoin, new Action<StoC.JalriviaJoin>(OnJalriviaJoin));
			manager.AddReceive(UrlCollection.AddNickName, new Action<StoC.AddNickName>(OnAddNickName));
			manager.AddReceive(UrlCollection.Login, new Action<StoC.Login>(OnLogin));
			manager.AddReceive(UrlCollection.LogOut, new Action<ServerError>(OnLogOut));
		}

		/// <summary>
		/// 토큰 인증 : 저장된 토큰이 없으면 계정 생성, 있으면 그 회원번호로 로그인
		/// </summary>
		public void OnPreAuth(StoC.PreAuth packet)
		{
			var loginManager = IManager<GameLoginManager>.Instance;
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				loginManager.LoginUSNFail();
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			// A null or empty saved token unlocks the UI and starts account creation. Otherwise
			// login continues with the uSn and service status from this response.
			if (string.IsNullOrEmpty(GameLoginManager.GetUserToken()))
			{
				loginManager.UnLockUI();
				loginManager.AccountCreate();
				return;
			}

			loginManager.AccountLogin(packet.uSn, packet.uSvcStatus);
		}

		public void OnAnotherLogin(StoC.AnotherLogin packet)
		{
			// Both login kinds go through CheckUSN and pass the token, USN and account flag from
			// their own response.
			CheckUSN(packet, packet.BDAccessToken, packet.USN, packet.isAccount);
		}

		public void OnJalriviaLogin(StoC.JalriviaLogin packet)
		{
			CheckUSN(packet, packet.BDAccessToken, packet.USN, packet.isAccount);
		}

		/// <summary>
		/// 이메일 계정 가입 : 받은 토큰으로 로그인 진행
		/// </summary>
		public void OnJalriviaJoin(StoC.JalriviaJoin packet)
		{
			// Join has no USN in this call: an empty string and isAccount false are passed.
			CheckUSN(packet, packet.BDAccessToken, string.Empty, false);
		}

		// 계정 확인 응답 : 실패면 로그인 실패 처리, 성공이면 받은 토큰으로 계정 확인
		static void CheckUSN(IStoCPacket packet, string token, string usn, bool isAccount)
		{
			var loginManager = IManager<GameLoginManager>.Instance;
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				loginManager.LoginUSNFail();
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			// On success, the token, USN and account flag go to LoginUSNCheck with a final
			// argument of false.
			loginManager.LoginUSNCheck(token, usn, isAccount, false);
		}

		/// <summary>
		/// 닉네임 등록 = 계정 생성 완료 : 계정 정보를 저장하고 로그인
		/// </summary>
		public void OnAddNickName(StoC.AddNickName packet)
		{
			var loginManager = IManager<GameLoginManager>.Instance;
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				loginManager.LoginUSNFail();
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			// Saves token, USN, account number and the current login type as an int.
			// OptionPacket.OnAccountExit clears the first three of these keys again.
			SaveData.Instance.SetString(BD_ACCESS_TOKEN, packet.BDAccessToken);
			SaveData.Instance.SetString(US_NUMBER, packet.USN);
			SaveData.Instance.SetInt(ACCOUND_ID, packet.AccountID);
			SaveData.Instance.SetInt(ACCOUNT_TYPE, (int)loginManager.LoginType);

			// Http gets the account number and DB index before the current logic is popped and
			// AccountLogin continues.
			Http.Instance.AccountID = packet.AccountID;
			Http.Instance.DBIndex = packet.DBIndex;

			IManager<UserManager>.Instance.Get<Information>().SetNickName(packet.NickName);

			IManager<LogicManager>.Instance.PopGameLogic();
			loginManager.AccountLogin();
		}

		/// <summary>
		/// 로그인 : 계정 번호를 받고 유저 정보 요청
		/// </summary>
		public void OnLogin(StoC.Login packet)
		{
			// The exit-pending code is tested before the general failure check. Otherwise it would
			// fall into that branch and show only the error dialog, not the reason screen.
			if (packet.ErrorCode == E_ErrorCode.E_Login_AccountExit)
			{
				// 탈퇴 신청 중인 계정 : 철회 사유 창 (철회하면 OptionPacket 이 로그인을 이어간다)
				IManager<GameLoginManager>.Instance.LoginUSNFail();
				IManager<LogicManager>.Instance.PushGameLogic<LogicExitCancelReason>(true);
				return;
			}

			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				IManager<GameLoginManager>.Instance.LoginUSNFail();
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			Http.Instance.AccountID = packet.AccountID;
			Http.Instance.DBIndex = packet.DBIndex;
			// Only the account number is saved at login. Token and USN are written only at
			// nickname registration.
			SaveData.Instance.SetInt(ACCOUND_ID, packet.AccountID);

			var info = IManager<UserManager>.Instance.Get<Information>();
			info.SetNickName(packet.NickName);
			info.AttendanceType = packet.CurrentAttendanceType;
			info.ToDayAttendaceCheck = packet.TodayAttendanceCheck;
			info.AttendanceDay = packet.AttendanceDay;

			// Once the account values and attendance fields are set, the user info request is sent
			// as the next step.
			Http.Instance.Send(new Share.Packet.CtoS.UserInfo());
		}

		public void OnLogOut(ServerError packet)
		{
			if (packet.ErrorCode != E_ErrorCode.SUCCESS)
			{
				RecvErrorProcess.ErrorDialog(packet.ErrorCode);
				return;
			}

			// Logout succeeds only on a SUCCESS code. The account number and DB index are then
			// reset to 0, while SaveData is left unchanged.
			Http.Instance.AccountID = 0;
			Http.Instance.DBIndex = 0;
		}
	}
}
