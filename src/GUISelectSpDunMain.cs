/*
 * Lobby screen that offers several dungeon and PvP entries. Show loads one banner texture per
 * entry into whichever image slots are assigned. Each click handler pushes the next game logic
 * onto the LogicManager stack. Digit buttons wired to CheatBtn append their IntIndex to mCheatStr,
 * and OnClickSpDungeon checks that string to choose between the infinity dungeon and the trial
 * flow. The PvP handler compares synchronized time with the user's season times to decide between
 * a server request, an error box, or opening the PvP lobby.
 */
using UnityEngine;
using Game;
using Game.Lobby;
using Game.Network;
using Game.SceneUtility;
using Game.User;
using Share.Packet;
using Share.Packet.CtoS;
using Share.Packet.StoC;
using CtoS = Share.Packet.CtoS;


public class GUISelectSpDunMain : GameGUIIElement
{
	public UITexture[] EXT_AreaImage;
	public UITexture[] EXT_SpDunImage;
	public UITexture EXT_InfinityImage;
	public UITexture EXT_RaidDunImage;
	/// <summary>
	/// Digits appended by CheatBtn. The string is compared in OnClickSpDungeon and reset after each
	/// special-dungeon or PvP click.
	/// </summary>
	private string mCheatStr = string.Empty;

	public override void OnBegin(){}
	public override void OnUpdate(){}
	public override void OnEnd(){}

	public void CheatBtn(GameObject ob)
	{
		Game.GUI.IntIndex cc = ob.GetComponent<Game.GUI.IntIndex>();
		int index = cc.Index;
		mCheatStr += index.ToString();
	}

	public override void Show()
	{
		Texture2D texArea = SpriteResource.GenerateT("Data/GUI/banner/select_draderexarena_Renew.png");
		Texture2D texSp = SpriteResource.GenerateT("Data/GUI/banner/select_specialdungeon_Renew.png");
		Texture2D texLeague = SpriteResource.GenerateT("Data/GUI/banner/select_infinityTower_Renew.png");
		Texture2D texRaid = SpriteResource.GenerateT("Data/GUI/banner/select_Raiddungeon_Renew.png");

		// Only the first two slots of each banner array are filled, so both arrays must hold at
		// least two entries. Unassigned slots fail the Unity null check and are skipped.
		for (int i = 0; i < 2; ++i)
		{
			if(EXT_AreaImage[i])
			{
				EXT_AreaImage[i].mainTexture = texArea;
			}
			if(EXT_SpDunImage[i])
			{
				EXT_SpDunImage[i].mainTexture = texSp;
			}
		}

		if( EXT_InfinityImage)
		{
			EXT_InfinityImage.mainTexture = texLeague;
		}

		if( EXT_RaidDunImage)
		{
			EXT_RaidDunImage.mainTexture = texRaid;
		}

		base.Show();
	}

	public void OnClickInfinityDungeon()
	{
		IManager<LogicManager>.Instance.PushGameLogic<LogicInfinityMain>(true);
	}

	/// <summary>
	/// Hide only pops the current game logic and does not call base.Hide, so OnClickSpDungeon calls
	/// base.Hide itself to close the window.
	/// </summary>
	public override void Hide()
	{
		IManager<LogicManager>.Instance.PopGameLogic();
	}

	public void OnClickSpDungeon()
	{
		base.Hide();

		// For example, pressing digit buttons 1, 2, 3, 2, 1, 3 before this click opens the
		// infinity dungeon. Any other sequence, including none, passes -1 to PushTrial.
		if(mCheatStr == "123213")
		{
			OnClickInfinityDungeon();
		}
		else
		{
			LogicTrial.PushTrial(-1);
		}

		mCheatStr = string.Empty;
	}

	public void OnClickPvPLobby()
	{
		mCheatStr = string.Empty;
		Information userInfo = IManager<UserManager>.Instance.GetInformation();
		System.DateTime now = SynchronizationTime.GetSysDate();

		// Zero or negative ticks mean the current season has ended. Past the next season's start,
		// a PvpInfo request is sent; before it, text 145 is shown as an error.
		if ((userInfo.SeasonPvPEndTime - now).Ticks <= 0)
		{
			// 서버 통신이 필요합니다.
			if (now > userInfo.NextPvPSeasonStartTime)
			{
				Game.Network.Http.Instance.Send(new CtoS.PvpInfo(), true, null);
			}
			else
			{
				Game.GUI.MessageBox.ShowError(GameText.GetText(145), null);
			}
		}
		else
		{
			// While a season is running, rank info for the current page is requested before the
			// PvP main logic is pushed.
			PvPInformation.SendPvPRankInfo(GUIPvPMain.mCurRankPage, false);

			IManager<LogicManager>.Instance.PushGameLogic<LogicPvPMain>(true);
		}
	}
}
