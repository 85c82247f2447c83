/*
 * Login panel that switches between a sign-in view and an account-creation view, which are always
 * shown one at a time. Start listens for the account-change reply, and a reply with error code 0
 * closes the panel. Closing pops the current game logic instead of hiding the element directly.
 */
using UnityEngine;
using Share.Packet.StoC;
using Game.Network;

public class GUIJalriviaLogin : GameGUIIElement
{
    public GameObject EXT_Login;
    public GameObject EXT_CreateJalriviaAccount;

    public UIInput EXT_EmailInput;
    public UIInput EXT_PassInput;
    public UIInput EXT_PassConfirmInput;

    public GameObject PassWordWarningObject;

	void Start () 
	{
        // Registers the handler by route, so OnAccountChange runs when that packet arrives and
        // then reads it back by the same route.
        AddPacketReceiveEvent<AccountChange>("/Option/AccountChange", OnAccountChange);
	}

    void OnAccountChange()
    {
        var info = TORROVEL.SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<AccountChange>("/Option/AccountChange");

        // A missing packet or any non-zero error code leaves the panel open.
        if (info == null || info.ErrorCode != 0 )
            return;

        Hide();
    }

    public override void Show()
    {
        base.Show();

        ShowLogin(true);
    }

    public override void OnBegin()
    {
        
    }
    public override void OnUpdate()
    {
        
    }

    public override void OnEnd()
    {
        
    }

    /// <summary>
    /// Always activates exactly one of the two views: true shows login and false shows account
    /// creation.
    /// </summary>
    public void ShowLogin(bool IsTrue)
    {
        EXT_Login.SetActive(IsTrue);
        EXT_CreateJalriviaAccount.SetActive(!IsTrue);
    }

    public void LoginShow()
    {
        ShowLogin(true);
    }

    public void CreateShow()
    {
        ShowLogin(false);
    }

    public void ClearTextInput()
    {
        EXT_EmailInput.label.text = string.Empty;
        EXT_PassInput.label.text = string.Empty;
        EXT_PassConfirmInput.label.text = string.Empty;
    }

    /// <summary>
    /// Does not call base.Hide. It closes the panel by popping the active game logic instead.
    /// </summary>
    public override void Hide()
    {
        Game.IManager<LogicManager>.Instance.PopGameLogic();
    }

    /// <summary>
    /// The warning is shown while the password label is null or empty and hidden otherwise.
    /// </summary>
    public void OnChangeInput()
    {
        var ok = string.IsNullOrEmpty(EXT_PassInput.label.text);
		
        PassWordWarningObject.SetActive(ok);
    }
}
