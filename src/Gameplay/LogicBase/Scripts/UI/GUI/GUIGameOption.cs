/*
 * Drives an options screen with sound sliders and mute toggles, a push-alarm switch, the
 * account-type header and an exit dialog. The slider and toggle handlers put pending values into
 * the four backing fields and call UpdateSound, which paints the widgets and pushes the values
 * straight into the sound manager. Excute saves them through the manager, while Cancle calls
 * ReStore, re-reads the manager, hides the screen and pops the game logic. OnBegin seeds the
 * fields from the manager; if Show ran first, UpdateSound would push the field defaults of 0.5 and
 * 1.0 instead. Account-change replies refresh the header only when they carry no error.
 */
namespace Game.Lobby
{
	using System.Runtime.CompilerServices;
	using UnityEngine;
	using Game.GUI;
	using Game.Network;
	using Game.Sound;
	using Game.User;
	using Game.Table;
	using Game.UI;
	using Share.Packet.CtoS;
	using TORROVEL;
	using Share.Packet.StoC;
	using Share;
	using AccountChange = Share.Packet.StoC.AccountChange;
	using AnotherLogin = Share.Packet.CtoS.AnotherLogin;
	using Share.Const;
	using static Share.Const_Login;

	/// <summary>
	/// 게임 옵션 설정
	/// </summary>
	public class GUIGameOption : GameGUIIElement, ILoginUI
	{
		// 사운드 정보
		public UISlider EXT_BGSlider;
		public UISlider EXT_EffectSlider;

		public UIToggle EXT_BGMute;
		public UIToggle EXT_EffectMute;

		// PushAlarm
		public UIToggle EXT_PushAlarm;
		/// <summary>
		/// Key for the push preference, stored as 1 for on and 0 for off; OnLoadOptions reads it
		/// with a default of 0, so the alarm shows off until it has been saved.
		/// </summary>
		private static string PUSH_ALARM = "Push_Alarm_Setting";

		// 상단 닉네임
		public UILabel EXT_UserNickname;

		public UISprite EXT_AccountType;

		// 상단 빈버튼
		public GameObject EXT_AccountSelect;

		// 락화면과
		public GameObject EXT_LockUI;

		// 종료탄핵
		public GameObject EXT_ExitReason;
		public UIInput EXT_ExitReasonText;
		public GameObject EXT_ExitButton;

		// 임시 백업 사운드 
		private float m_backGroundVolume = 0.5f;
		private float m_effectVolume = 1.0f;

		// 음소거 정보
		private bool m_isMuteBackGround;
		private bool m_isMuteEffect;

		public GUIGameOption()
		{

		}

		private void Start()
		{
			// The path here must match the one OnAccountChange reads back, or the handler finds no
			// packet.
			this.AddPacketReceiveEvent<AccountChange>("/Option/AccountChange", OnAccountChange);
		}

		private void OnAccountChange()
		{
			var result = TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.GetReceivePakcet<AccountChange>("/Option/AccountChange");
			// A missing reply or any error code other than NONE leaves the header as it was.
			if (result == null)
			{
				return;
			}
			if (result.ErrorCode != E_ErrorCode.NONE)
			{
				return;
			}
			RefreshLoginType();
		}

		#region 상속된 메서드들
		public override void OnBegin()
		{
			// Expects a GUIGameOptionEvents component on the same GameObject, whose handlers
			// receive the slider changes.
			GUIGameOptionEvents events = gameObject.GetComponent<GUIGameOptionEvents>();

			// 이벤트 입력
			EventDelegate.Add(this.EXT_BGSlider.onChange, events.OnBgSliderEvent);
			EventDelegate.Add(this.EXT_EffectSlider.onChange, events.OnEffectSliderEvent);

			// 기본 볼륨 설정 셋팅 
			m_backGroundVolume = IManager<Game.Sound.Manager>.Instance.BGVolume;
			m_effectVolume = IManager<Game.Sound.Manager>.Instance.EffectVolume;

			// 음소거 셋팅 
			m_isMuteBackGround = IManager<Game.Sound.Manager>.Instance.IsMuteBackGround;
			m_isMuteEffect = IManager<Game.Sound.Manager>.Instance.IsMuteEffect;

			// Runs after the sound fields are read, so the header shows the saved account type
			// even before Show.
			RefreshLoginType();

			// 락화면 숨기기
			LockUI( false );

			// 종료탄핵 숨기기
			EXT_ExitReason.SetActive( false );
		}

		public void LockUI( bool IsTrue )
		{
			EXT_LockUI.SetActive( IsTrue );
		}

		// 종료탄핵 띄우기
		public void ShowExitReason()
		{
			EXT_ExitReason.SetActive( true );
		}

		// 종료탄핵 OK
		public void ShowExitReasonOK()
		{
			EXT_ExitReason.SetActive( false );
			// The dialog closes first, and the typed text goes along as the exit reason.
			IManager<GameLoginManager>.Instance.ExitAccount( EXT_ExitReasonText.value );
		}

		// 종료탄핵 Cancel
		public void ShowExitReasonCancel()
		{
			EXT_ExitReason.SetActive( false );
		}

		/// <summary>
		/// 상단의 로그인 타입에 따른 정보 변경
		/// </summary>
		public void RefreshLoginType()
		{
			// The account type is stored as an int and cast; with nothing saved, 0 is cast as it
			// stands.
			E_LoginType userType = (E_LoginType)SaveData.Instance.GetInt(LoginPacket.ACCOUNT_TYPE, 0);

			// 게스트 계정이면 계정연동버튼 띄우고 아니면 계정연동버튼 가리기
			if( userType == E_LoginType.GUEST )
			{
				// A guest sees the account-link button and no exit button; every other type sees
				// the reverse.
				EXT_AccountSelect.SetActive( true );
				EXT_ExitButton.SetActive( false );
			}
			else
			{
				EXT_AccountSelect.SetActive( false );
				EXT_ExitButton.SetActive( true );
			}

			// 계정 타입 표시
			switch (userType)
			{
			// A type outside these four cases keeps whatever sprite was set before.
			case E_LoginType.GUEST:
				EXT_AccountType.spriteName = "guest_bar";
				break;

			case E_LoginType.GOOGLE:
				EXT_AccountType.spriteName = "google_bar_ctrl";
				break;

			case E_LoginType.FACEBOOK:
				EXT_AccountType.spriteName = "facebook_bar";
				break;

			case E_LoginType.BANDAINAMCO:
				EXT_AccountType.spriteName = "jalrivia_bar";
				break;
			}

			// 유저 이름 가져오기
			var info = IManager<UserManager>.Instance.GetInformation();
			EXT_UserNickname.text = info.NickName;
		}

		/// <summary>
		/// show 될때 처리할 부분
		/// </summary>
		public override void Show()
		{
			base.Show();
			// Repaints the widgets from the working fields, then the header, then the push toggle
			// from saved data.
			UpdateSound();
			RefreshLoginType();
			OnLoadOptions();
		}

		/// <summary>
		/// 저장하기
		/// </summary>
		public void Excute()
		{
            // 사운드 처리
            IManager<Game.Sound.Manager>.Instance.SaveBackGroundVolume(m_backGroundVolume);
            IManager<Game.Sound.Manager>.Instance.SaveEffectVolume(m_effectVolume);
            IManager<Game.Sound.Manager>.Instance.SaveMuteEffect(m_isMuteEffect);
            IManager<Game.Sound.Manager>.Instance.SaveMuteBackGround(m_isMuteBackGround);

			// 다시 어느정도 셋팅을 해준다.
			m_backGroundVolume = IManager<Game.Sound.Manager>.Instance.BGVolume;
			m_effectVolume = IManager<Game.Sound.Manager>.Instance.EffectVolume;
			m_isMuteBackGround = IManager<Game.Sound.Manager>.Instance.IsMuteBackGround;
			m_isMuteEffect = IManager<Game.Sound.Manager>.Instance.IsMuteEffect;
		}

		/// <summary>
		/// 나올때 처리
		/// </summary>
		public void Cancle()
		{
			// Restores the manager's sound state, then copies it into the fields so the next Show
			// paints the restored values.
			IManager<Game.Sound.Manager>.Instance.ReStore();

			m_backGroundVolume = IManager<Game.Sound.Manager>.Instance.BGVolume;
			m_effectVolume = IManager<Game.Sound.Manager>.Instance.EffectVolume;
			m_isMuteBackGround = IManager<Game.Sound.Manager>.Instance.IsMuteBackGround;
			m_isMuteEffect = IManager<Game.Sound.Manager>.Instance.IsMuteEffect;

			Hide();
			IManager<LogicManager>.Instance.PopGameLogic();
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}

		/// <summary>
		/// 푸시 알람 설정
		/// </summary>
		public void OnPushAlarm()
		{
			// The preference is saved before any request is built, so it stays at 1 even when the
			// send below is skipped.
			SaveData.Instance.SetInt(PUSH_ALARM, EXT_PushAlarm.value ? 1 : 0);

			if( EXT_PushAlarm.value == false )
			{
				PushRemove push = new PushRemove();

				push.DeviceId = SystemInfo.deviceUniqueIdentifier;
				push.DeviceType = 1;	// PushServer.Const.DEVICE_TYPE.DT_ANDROID;
				TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.Send(push);
				var str = "EXT_PushAlarm.value = " + EXT_PushAlarm.value;
                GuiTextDebug.Log(GuiTextDebug.eLogType.LOG_ETC, str);
				return;
			}
			
			PushAdd push1 = new PushAdd();

			push1.PushId = AndroidMgr.GetInstance().mAndroidGcmRegID;		// PushId = RegID
			push1.DeviceId = SystemInfo.deviceUniqueIdentifier;
			push1.DeviceType = 1; // PushServer.Const.DEVICE_TYPE.DT_ANDROID;

			// An empty registration ID stops here without sending, and the error is logged.
			if (push1.PushId != null && push1.PushId.Length == 0)
			{
				Debug.LogError("GcmRegID is NULL (Option)");
				return;
			}
			TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.Send(push1);
			var str1 = "Send PushAdd = " + push1.PushId + push1.DeviceId + push1.DeviceType;
            GuiTextDebug.Log(GuiTextDebug.eLogType.LOG_ETC, str1);
		}

		public void OnLoadOptions()
		{
			// Any stored value other than 1 shows the toggle off.
			EXT_PushAlarm.value = SaveData.Instance.GetInt(PUSH_ALARM, 0) == 1;
		}
		#endregion

		#region 사운드 세팅 부분
		/// <summary>
		/// 배경 음악 볼륨 조절
		/// </summary>
		/// <param name="value"></param>
		public void SetBackgroundVolume(float value)
		{
			m_backGroundVolume = value;
			UpdateSound();
		}

		/// <summary>
		/// 효과음 볼륨 조절
		/// </summary>
		/// <param name="value"></param>
		public void SeteffectVolume(float value)
		{
			m_effectVolume = value;
			UpdateSound();
		}

		/// <summary>
		/// 배경음 음소거
		/// </summary>
		/// <param name="isMute"></param>
		public void SetMuteBackGround(bool isMute)
		{
			m_isMuteBackGround = isMute;
			UpdateSound();
		}

		/// <summary>
		/// 효과음 음소거
		/// </summary>
		/// <param name="isMute"></param>
		public void SetMuteEffect(bool isMute)
		{
			m_isMuteEffect = isMute;
			UpdateSound();
		}

		/// <summary>
		/// 사운드를 업데이트 한다.
		/// </summary>
		public void UpdateSound()
		{
			// 배경음 관련 음소거 처리
			if (m_isMuteBackGround)
			{
				// While muted, the slider and its collider are disabled so it cannot be dragged,
				// and it shows 0; m_backGroundVolume itself is not changed here.
				EXT_BGMute.value = true;
				EXT_BGSlider.enabled = false;
				EXT_BGSlider.gameObject.GetComponent<BoxCollider>().enabled = false;
				EXT_BGSlider.value = 0.0f;
			}
			else
			{
				EXT_BGMute.value = false;
				EXT_BGSlider.enabled = true;
				EXT_BGSlider.gameObject.GetComponent<BoxCollider>().enabled = true;
				EXT_BGSlider.value = m_backGroundVolume;
			}

			// 이펙트 관련 음소거 처리
			if (m_isMuteEffect)
			{
				// Same handling as the background pair: with effects muted at a volume of 0.8, the
				// slider shows 0 and m_effectVolume keeps 0.8.
				EXT_EffectMute.value = true;
				EXT_EffectSlider.enabled = false;
				EXT_EffectSlider.gameObject.GetComponent<BoxCollider>().enabled = false;
				EXT_EffectSlider.value = 0.0f;
			}
			else
			{
				EXT_EffectMute.value = false;
				EXT_EffectSlider.enabled = true;
				EXT_EffectSlider.gameObject.GetComponent<BoxCollider>().enabled = true;
				EXT_EffectSlider.value = m_effectVolume;
			}

			// Mute flags are always pushed to the manager, but each volume only while its channel
			// is unmuted, so a muted channel keeps its last volume in the manager.
			IManager<Game.Sound.Manager>.Instance.IsMuteBackGround = m_isMuteBackGround;
			IManager<Game.Sound.Manager>.Instance.IsMuteEffect = m_isMuteEffect;

			if (!IManager<Game.Sound.Manager>.Instance.IsMuteBackGround)
			{
				IManager<Game.Sound.Manager>.Instance.BGVolume = m_backGroundVolume;
			}

			if (!IManager<Game.Sound.Manager>.Instance.IsMuteEffect)
			{
				IManager<Game.Sound.Manager>.Instance.EffectVolume = m_effectVolume;
			}

		}
		#endregion

		/// <summary>
		/// 앱 권한 부정 팝업
		/// </summary>
		public void RequestPermission( )
		{
			LockUI( false );

			// Closes the lock overlay so the message box can be used; OK opens the device settings
			// screen.
			MessageBox.ShowOK( GameText.GetText( 801 ), () =>
				{
					AndroidMgr.GetInstance().OpenSetting();
				});
		}


		/// <summary>
		/// 구글 계정 연동하기
		/// </summary>
		/// <param name="result"></param>
		/// <param name="userID"></param>
		public void StartLoginGoogleGetUserCallback( bool result, string userID )
		{
			string email = string.Empty;
			string loginToken = string.Empty;

			// Email and access token are read before result is checked, and the cast needs
			// Social.localUser to be a Play Games user.
			var lLocalUser = Social.localUser as GooglePlayGames.PlayGamesLocalUser;
			email = lLocalUser.Email;
			loginToken = GooglePlayGames.PlayGamesPlatform.Instance.GetAccessToken();
				
			// On failure the Play Games session is signed out and a message shown; on success the
			// device ID, Google user ID, email, tokens and the code 103 go to the server in one
			// AnotherLogin request.
			if( result == false )
			{
				if( GooglePlayGames.PlayGamesPlatform.Instance != null )
				{
					GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
				}
					
				MessageBox.ShowConfirm( GameText.GetText( 200039 ), NGUIText.Alignment.Automatic );
			}
			else
			{
				string authToken = GameLoginManager.GetUserToken();
				TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.Send(
					new AnotherLogin( SystemInfo.deviceUniqueIdentifier, userID
					, email, 103, loginToken, authToken ) );
			}
		}			

	}
}
