/*
 * Button handlers for the title and login screens. Most look up the GUI currently on top of
 * LogicManager, cast it to the screen they expect and forward the click. The rest call
 * GameLoginManager for account login or creation, push and pop logic states, or send the
 * exit-cancel request over Http. Apart from the constant guest warning text, the class keeps no
 * state.
 */
using UnityEngine;

using Game.GUI;
using Game.Network;
using TORROVEL;
using DradeRexEnumDef = Share.Const_Login;
using Share.Packet.CtoS;

namespace Game.Login
{
	public class GUITitleEvents : MonoBehaviour
	{
		private const string GUEST_MESSAGE = "게스트 계정으로 로그인 시\n재설치 / 데이터 삭제 / 휴대폰기기 변경 등을 할 경우 계정 및 게임 정보가 삭제될 수 있습니다.\n\n구글+, 반다이남코, 페이스북 계정 연동을 하시면 더욱 안전하게 게임을 이용하실 수 있습니다.\n";
		
		#region DebugFunc

		public void SelectPopup()
		{
		}
		
		public void DeletePref()
		{
			// ServerURL is read before DeleteAll and written back afterwards, so wiping saved data
			// keeps the server address.
			string serverURL = SaveData.Instance.GetString("ServerURL", string.Empty);
			SaveData.Instance.DeleteAll();
			SaveData.Instance.SetString("ServerURL", serverURL);
			
			SelectPopup();
		}

		#endregion

		#region StartGameRequestMethod
		
		private void OnEventServerInspectCheck(bool bInspect, string message, string value)
		{
			// While the server reports inspection nothing happens; otherwise login proceeds as on
			// a normal click.
			if(bInspect) return;

			IManager<GameLoginManager>.Instance.AccountLogin();
		}
		#endregion
		
		public void OnClick()
		{
			IManager<GameLoginManager>.Instance.AccountLogin();
		}
		
		public void OnClickCheckBox()
		{
			// The cast gives null unless the agreement screen is current, so this handler relies
			// on GUIAgreement being on top.
			var current = IManager<LogicManager>.Instance.GetCurrentGUI() as GUIAgreement;
			current.OnClickCheckBox();
		}
		
		public void OnClickConfirom()
		{
			var current = IManager<LogicManager>.Instance.GetCurrentGUI() as GUIAgreement;
			current.OnClickConfirom();
		}

        public void OnClickProvisionHide()
        {
            IManager<LogicManager>.Instance.PopGameLogic();
        }
		
		public void OpenLogin1()
		{
			var current = IManager<LogicManager>.Instance.GetCurrentGUI() as GUILoginSelect;
			// Index 0 and 1 pick the two panels of GUILoginSelect.
			current.SelectLogin(0);
		}
		
		public void OpenLogin2()
		{
			var current = IManager<LogicManager>.Instance.GetCurrentGUI() as GUILoginSelect;
			current.SelectLogin(1);
		}

		public void SelectLogin(string loginType)
		{
			// Maps the button's string to a login type, and strings that match no case do nothing.
			// Guest login first shows the warning with OK and Cancel, and only OK continues to
			// AccountCreateGuestAuth.
			switch (loginType)
			{
				case "GuestLogin":
					MessageBox.ShowOKCancel(GUEST_MESSAGE, AccountCreateGuestAuth, null, 70030, 70031, true);
					break;
				case "GoogleLogin":
					AccountCreatePreAuth(Share.Const_Login.E_LoginType.GOOGLE);
					break;
				case "FacebookLogin":
					AccountCreatePreAuth(Share.Const_Login.E_LoginType.FACEBOOK);
					break;
				case "JalriviaLogin":
					AccountCreatePreAuth(Share.Const_Login.E_LoginType.BANDAINAMCO);
					break;
			}
		}
		

		private void AccountCreateGuestAuth()
		{
			AccountCreatePreAuth(Share.Const_Login.E_LoginType.GUEST);
		}

		private void AccountCreatePreAuth(DradeRexEnumDef.E_LoginType type)
		{
			// AccountCreatePreAuth takes no arguments, so the chosen type reaches the manager only
			// through this assignment, made before the call.
			IManager<GameLoginManager>.Instance.LoginType = type;
			IManager<GameLoginManager>.Instance.AccountCreatePreAuth();
		}
		
		public void JalriviaLogin()
		{
			IManager<GameLoginManager>.Instance.JalriviaAccountLogin();
		}
		public void JalriviaCreate()
		{
			IManager<GameLoginManager>.Instance.JalriviaAccountCreate();
		}

		public void ClearTextInput()
		{
			var current = IManager<LogicManager>.Instance.GetCurrentGUI() as GUIJalriviaLogin;
			current.ClearTextInput();
		}

		public void ShowJalriviaLogin()
		{
			var current = IManager<LogicManager>.Instance.GetCurrentGUI() as GUIJalriviaLogin;
			current.ShowLogin(true);
			// ShowLogin(true) and ShowLogin(false) switch the same GUIJalriviaLogin between its
			// two forms, and the input is cleared after each switch.
			ClearTextInput();
		}
		public void ShowJalriviaCreate()
		{
			var current = IManager<LogicManager>.Instance.GetCurrentGUI() as GUIJalriviaLogin;
			current.ShowLogin(false);
			ClearTextInput();
		}

		public void GoJalriviaPasswordReset()
		{
		}

		public void OpenJalriviaToAnotherLogin()
		{
			// The Jalrivia state is popped before login select is pushed, so login select replaces
			// it instead of stacking above it.
			IManager<LogicManager>.Instance.PopGameLogic();
			IManager<LogicManager>.Instance.PushGameLogic<LogicLoginSelect>(true);
		}

		//login seletct
		public void OnCloseExitReason()
		{
			var loginSelect = IManager<GUIManager>.Instance.GetGUIElement<GUILoginSelect>();
			// Goes through GUILoginSelect.ExitCancelReason(false), which pops the current logic
			// state; CloseReason pops directly.
			loginSelect.ExitCancelReason(false);
		}

		public void CloseReason()
		{
			IManager<LogicManager>.Instance.PopGameLogic();
		}
		public void ExitCancelReason()
		{
			// Sends the stored user token together with the current text of the reason input; no
			// result handler is attached here.
			string token = GameLoginManager.GetUserToken();
			var exitCancelReason = IManager<LogicManager>.Instance.GetCurrentGUI() as GUIExitCancelReason;
			var reasonText = exitCancelReason.EXT_ExitCancelReasonText.label.text;
			var packet = new AccountExitCancel(token, reasonText);
			Http.Instance.Send(packet);
		}

		public void OnPasswordReset()
		{
			Application.OpenURL(Const_URL.JALRIVIA_PASSWORD_RESET);
		}
	}
}
