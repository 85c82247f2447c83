/*
 * Login-selection screen. It shows one of two login panels by index and toggles a full-screen lock
 * overlay while requests run. It also finishes the Google Play Games sign-in path by sending a
 * login packet. OnBegin restores the stored panel index and clears the lock. The Google callback,
 * a failed request or RequestPermission unlocks it again. The exit-cancel reason dialog is opened
 * and closed by pushing or popping its logic state.
 */
using UnityEngine;

using Game;
using Share;
using Game.Network;
using Share.Packet.CtoS;
using Game.GUI;

public class GUILoginSelect : GameGUIIElement, ILoginUI
{
	public GameObject EXT_Login1;
	public GameObject EXT_Login2;
	public GameObject EXT_LockScreen;
	
	/// <summary>
	/// Panel index kept between SelectLogin calls: 0 shows EXT_Login1 and 1 shows EXT_Login2.
	/// </summary>
	private int m_currentIndex = 0;

	public override void Show()
	{
	}
	
	public override void Hide()
	{
	}

	public override void OnBegin()
	{
		Init();
	}

	public override void OnUpdate()
	{

	}

	public override void OnEnd()
	{
		
	}

	private void Init()
	{
		SelectLogin(m_currentIndex);

		EXT_LockScreen.SetActive(false);
	}
	
	private void Update()
	{
	}

	//IloginUI
	public void SelectLogin(int loginIndex)
	{
		// Any index other than 0 or 1 hides both panels.
		EXT_Login1.SetActive(loginIndex == 0);
		EXT_Login2.SetActive(loginIndex == 1);

		m_currentIndex = loginIndex;
	}
	
	public void LockUI(bool lockScreen)
	{
		EXT_LockScreen.SetActive(lockScreen);
	}
	
	public void ExitCancelReason(bool isOpen = true)
	{
		if (isOpen)
		{
			IManager<LogicManager>.Instance.PushGameLogic<LogicExitCancelReason>(true);
		}	
		else
		{
			IManager<LogicManager>.Instance.PopGameLogic();	
		}
	}
	
	private void LockUI()
	{
		LockUI(true);
	}
	
	public void UnLockUI()
	{
		LockUI(false);
	}

	private void AnotherLogin(AnotherLogin loginPacket)
	{
		var networkGroup = new NetworkRequestGroup();
		networkGroup.AddRequest(loginPacket);
		networkGroup.OnAllSuccess = null;
		// Unlocks only when a request failed, so the user can choose again. When every request
		// succeeds the overlay stays up.
		networkGroup.OnFinished = (int successCount, int failedCount) =>
		{
			if (failedCount > 0)
			{
				UnLockUI();
            }
        };

		Http.Instance.Send(networkGroup);
	}


	public void RequestPermission()
	{
		UnLockUI();
		MessageBox.ShowOK(GameText.GetText(801), () => AndroidMgr.GetInstance().OpenSetting());
	}
	
	public void StartLoginGoogleGetUserCallback(bool result, string userID)
	{
		string regID = string.Empty;
		string accessToken = string.Empty;

		if(!result)
		{
			// Signs out only when the platform exists and the local user is authenticated, then
			// reports the failure.
			if (GooglePlayGames.PlayGamesPlatform.Instance != null && Social.localUser.authenticated)
			{
				GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
			}

			UnLockUI();
			MessageBox.ShowConfirm(GameText.GetText(200039));
			return;
		}

		// The local user is cast to the Play Games type so its email can be read; the email is
		// sent as regID.
		regID = ((GooglePlayGames.PlayGamesLocalUser)(Social.localUser)).Email;
		accessToken = GooglePlayGames.PlayGamesPlatform.Instance.GetAccessToken();
		AnotherLogin(new AnotherLogin(SystemInfo.deviceUniqueIdentifier, userID, regID, 103 ,accessToken, string.Empty));
	}
}
