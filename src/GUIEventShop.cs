/*
 * Runs an event shop panel. Opening it loads any missing banner and coin sprites, shows the panel,
 * refreshes the coin count and the exchange button, and starts an attached web view.
 * GetEventReward asks for confirmation on the first open reward row and sends an exchange request.
 * The reply handler registered in the constructor then calls UpdateCost again. Hiding resets the
 * first tab, hides the web view and pops the current game logic. RankingEnable, driven by a
 * toggle, shows or hides the same web view.
 */
using System;
using Action = System.Action;
using System.Collections.Generic;
using Game;
using Game.Network;
using Game.Table;
using Manager = Game.Table.Manager;
using Game.Lobby;
using Game.SceneUtility;
using Game.GUI;

using UnityEngine;
using Share.Packet;
using StoC = Share.Packet.StoC;
using CtoS = Share.Packet.CtoS;
using Share;

public class GUIEventShop : GameGUIIElement
{
	public GameObject EXT_GameObject;

	public GameObject EXT_RankPrefab;

	public UI2DSprite EXT_WorldEventShopBanner;
	public UI2DSprite EXT_WorldEventBanner;
	public UI2DSprite EXT_WorldEventCoinIcon;

	public UILabel EXT_CoinCount;

	public UIButton EXT_EventChangeButton;

	public UIToggle EXT_FirstTab;

	private bool m_bVisible;
	public GUIEventShop()
	{
		// Registers the reply handler for the request sent from GetEventReward; the handler reads
		// the reply back under the same path string.
		AddPacketReceiveEvent<StoC.ChangeEventReward>("/Market/ChangeEventReward", OnChangeEventReward);
	}

	private void OnChangeEventReward()
	{
		var data = TORROVEL.SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<StoC.ChangeEventReward>("/Market/ChangeEventReward");
		if (data == null) return;
		// A nonzero error code leaves the coin label and the button unchanged.
		if ((int)data.ErrorCode != 0) return;

		UpdateCost();
	}

	public override void OnBegin()
	{
		// A sprite loads only when none is assigned, so reopening the panel reuses it.
		if(EXT_WorldEventShopBanner != null && EXT_WorldEventShopBanner.sprite2D == null)
		{
			EXT_WorldEventShopBanner.sprite2D = IconResource.CreateIconSprite("Data/GUI/Event/EventShopBanner.png");
		}

		if (EXT_WorldEventBanner != null && EXT_WorldEventBanner.sprite2D == null)
		{
			EXT_WorldEventBanner.sprite2D = IconResource.CreateIconSprite("Data/GUI/Event/EventBanner.png");
		}

		if (EXT_WorldEventCoinIcon != null && EXT_WorldEventCoinIcon.sprite2D == null)
		{
			EXT_WorldEventCoinIcon.sprite2D = IconResource.CreateIconSprite("Data/GUI/Event/EventCoin.png");
		}

		base.Show();
		EXT_GameObject.SetActive(true);

		UpdateCost();

        GUIEventWebView webView = EXT_RankPrefab.GetComponent<GUIEventWebView>();
        if (webView != null)
        {
            webView.OnBegin();
        }
	}
	public override void Hide()
	{
		// Selects the first tab again so the next opening starts there.
		EXT_FirstTab.value = true;

        GUIEventWebView webView = EXT_RankPrefab.GetComponent<GUIEventWebView>();
        if (webView != null)
        {
            webView.Hide();
        }

        IManager<LogicManager>.Instance.PopGameLogic();
	}

	public override void OnUpdate()
	{
	}

	public void UpdateCost()
	{
		Game.User.Information data = IManager<UserManager>.Instance.GetInformation();
		EXT_CoinCount.text = data.EventPoint.ToString();

		// Only the first row with IsOpen equal to 1, in table iteration order, decides the button.
		// If no row is open, the button keeps its previous state. For example, 30 points against a
		// cost of 50 disables it.
		foreach (KeyValuePair<long, ITableItem> element in Manager.GetTable<WorldEventReward>().Elements)
		{
			WorldEventReward table = (WorldEventReward)element.Value;
			if (table != null && table.IsOpen == 1)
			{
				EXT_EventChangeButton.isEnabled = data.EventPoint >= table.Cost;
				break;
			}
		}
	}

	public override void OnEnd()
	{
	}

	public void GetEventReward()
	{
		foreach (KeyValuePair<long, ITableItem> element in Manager.GetTable<WorldEventReward>().Elements)
		{
			WorldEventReward reward = (WorldEventReward)element.Value;
			if (reward != null && reward.IsOpen == 1)
			{
				// The lambda captures this iteration's reward, so its Index is sent only when OK
				// is pressed.
				Action okAction = () => 
				{
					TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new CtoS.ChangeEventReward(reward.Index), true);
				};

				MessageBox.ShowOKCancel(GameText.GetText(110, reward.Cost), okAction);
				break;
			}
		}
	}

	public void RankingEnable()
	{
		GUIEventWebView webView = EXT_RankPrefab.GetComponent<GUIEventWebView>();

		if (webView == null)
		{
			return;
		}

        // UIToggle.current is the toggle whose change triggered the call, so this method is meant
        // to run from a toggle callback.
        if (UIToggle.current.value)
        {
            webView.Show();
        }
        else
        {
            webView.Hide();
        }
	}
}
