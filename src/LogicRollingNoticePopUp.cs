/*
 * Keeps the server notices for the lobby's rolling notice and checks for changes every five
 * minutes. StartUpdate requests the full list when none is cached. Otherwise it restarts the
 * lobby's rolling notice and asks only for the current notice indices. OnUpdate sends that index
 * request once the due time passes, provided no HTTP request is pending, the scene is the lobby
 * and nothing is loading. OnRecvNoticeMsgIndex asks for the full list when any index is missing
 * locally, and OnRecvNoticeMsg replaces the cache and restarts the rolling notice.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using Game.User;
using Game.Lobby;
using Game.Network;
using Share.Packet.StoC;
using ServerNotice = Share.Packet.StoC.ServerNotice;

public class LogicRollingNoticePopUp : GameLogicIElement
{
	private GUIRollingNoticePopUp m_GUIWindow;

	/// <summary>
	/// Server time at which the next notice index request becomes due.
	/// </summary>
	public System.DateTime m_NextUpdateTime;
	private System.TimeSpan mUpdateTimeGab = new System.TimeSpan(0, 5, 0);

	private List<ServerNotice.ServerNoticeData> mGameNoticeMsg = new List<ServerNotice.ServerNoticeData>();
	private int mCurMsgIndex;

	public LogicRollingNoticePopUp()
	{
		MyLogicState = LogicState.RollingNoticePopup;
		IsPopup = true;

	}

	public override void OnBegin()
	{
		m_GUIWindow = GetGUIElement<GUIRollingNoticePopUp>();
		m_GUIWindow.Clear();

		// The popup is cleared first and then filled with every cached notice text in list order.
		for (int i = 0; i < mGameNoticeMsg.Count; ++i)
		{
			m_GUIWindow.AddString(mGameNoticeMsg[i].NoticeText);
		}
	}

	public override void OnUpdate()
	{
		Http http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
		if (0 != http.GetCount()) 
			return;
		if ( SceneManager.Instance.SceneType != E_Scene.Lobby )
			return;
		if ( Game.GUI.SceneLoading.IsSceneLoading() )
			return;

		if (SynchronizationTime.GetSysDate() < m_NextUpdateTime)
			return;

		ReqUpdate();
	}
	public override void OnEnd()
	{
		RemoveGUIElement();
	}

	public void StartUpdate()
	{
		m_NextUpdateTime = SynchronizationTime.GetSysDate() + mUpdateTimeGab;
		if (mGameNoticeMsg.Count == 0)
		{
			Http http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
			http.Send(new Share.Packet.CtoS.ServerNotice());
		}
		else
		{
			LogicMainLobby logic = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
			logic.StartRollingNotice();

			Http http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
			http.Send(new Share.Packet.CtoS.ServerNoticeIndex());
		}
	}

	public void ReqUpdate()
	{
		// The due time is pushed forward before sending, so OnUpdate does not fire again until
		// another five minutes have passed.
		m_NextUpdateTime = SynchronizationTime.GetSysDate() + mUpdateTimeGab;

		Http http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
		http.Send(new Share.Packet.CtoS.ServerNoticeIndex());
	}

	public void OnRecvNoticeMsg(Share.Packet.StoC.ServerNotice pkt)
	{
		if (null == pkt)
		{
			return;
		}

		// The cache is replaced, not merged, so notices absent from the packet disappear.
		mGameNoticeMsg.Clear();
		for (int i = 0; i < pkt.serverNotice.Count; ++i)
		{
			mGameNoticeMsg.Add(pkt.serverNotice[i]);
		}

		LogicMainLobby logic = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
		logic.StartRollingNotice();
	}

	public void OnRecvNoticeMsgIndex(Share.Packet.StoC.ServerNoticeIndex pkt)
	{
		if (null == pkt)
		{
			return;
		}

		bool different = false;

		// Only server indices missing from the cache trigger a reload, so removed notices alone do
		// not. With cache 1,2,3, a server list of 1,2 sends nothing, but 1,4 requests the full
		// list.
		for (int i = 0; i < pkt.serverNoticeIndex.Count; ++i)
		{
			if (mGameNoticeMsg.Find(x => (x.NoticeIdx == pkt.serverNoticeIndex[i].NoticeIdx)) == null)
			{
				different = true;
				break;
			}
		}

		if( different == false )
			return;

		Http http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
		http.Send(new Share.Packet.CtoS.ServerNotice());
	}

	public string GetStartRollingMsg()
	{
		// Resets the cursor so GetNextRollingMsg starts after the first message; an empty cache
		// gives an empty string.
		mCurMsgIndex = 0;
		if (mGameNoticeMsg.Count == 0)
		{
			return string.Empty;
		}

		return mGameNoticeMsg[0].NoticeText;
	}

	public string GetNextRollingMsg()
	{
		if (mGameNoticeMsg.Count == 0)
		{
			return string.Empty;
		}

		// The cursor wraps to zero, so with three messages successive calls return indexes 1, 2,
		// 0, 1.
		++mCurMsgIndex;
		if (mCurMsgIndex >= mGameNoticeMsg.Count)
		{
			mCurMsgIndex = 0;
		}

		return mGameNoticeMsg[mCurMsgIndex].NoticeText;
	}
}
