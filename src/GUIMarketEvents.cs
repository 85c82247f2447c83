/*
 * Handles the market screen's UI callbacks, looking up the LogicMarket instance through
 * LogicManager on each click rather than storing it. Buttons carry a Game.GUI.IntIndex component
 * whose Index selects the tab, product or gacha, read from UIButton.current inside the handler.
 * Purchase handlers show an OK/Cancel box and send the request only from the OK callback, so
 * Cancel buys nothing.
 */
using UnityEngine;

public class GUIMarketEvents : MonoBehaviour
{
	public void OnHide()
	{
		LogicMarket logicMarket = Game.IManager<LogicManager>.Instance.Get2<LogicMarket>();
		logicMarket.CloseShop();
	}

	public void OnclickContentsTab()
	{
		// The tab number comes from the IntIndex on the button that raised this click.
		Game.GUI.IntIndex component = UIButton.current.GetComponent<Game.GUI.IntIndex>();
		LogicMarket logicMarket = Game.IManager<LogicManager>.Instance.Get2<LogicMarket>();
		logicMarket.CurrentTab = component.Index;
	}

	public void OnClickNowHatch()
	{
		string text = Game.GameText.GetText(70108);
		Game.GUI.MessageBox.ShowOKCancel(text, null, null);
	}

	public void OnClickPVPCoinGacha()
	{
	}

	public void OnClickPayCashShop()
	{
		Game.User.Information information = Game.IManager<UserManager>.Instance.GetInformation();
		Game.GUI.IntIndex component = UIButton.current.GetComponent<Game.GUI.IntIndex>();
		Game.Table.CashPurchaseList cashPurchaseList = Game.Table.Manager.Get<Game.Table.CashPurchaseList>(component.Index);
		// A product with a non-zero dailyrewardpackagegroupid is refused while the user already
		// has a daily reward index set; products with group id 0 skip both refusals.
		if (information.DailyRewardIndex != 0 && cashPurchaseList.Data.dailyrewardpackagegroupid != 0)
		{
			string text = Game.GameText.GetText(608);
			Game.GUI.MessageBox.ShowOK(text, null, null);
		}
		else
		{
			System.DateTime sysDate = SynchronizationTime.GetSysDate();
			// Even with no daily reward index, a package is refused until the synchronised clock
			// reaches DailyRewardEndTime.
			if (sysDate < information.DailyRewardEndTime && cashPurchaseList.Data.dailyrewardpackagegroupid != 0)
			{
				string text2 = Game.GameText.GetText(608);
				Game.GUI.MessageBox.ShowOK(text2, null, null);
			}
			else
			{
				LogicMarket shop = Game.IManager<LogicManager>.Instance.Get2<LogicMarket>();
				// The purchase runs only from the OK callback; component is captured, so its Index
				// is read when OK is pressed.
				System.Action action = delegate
				{
					shop.RequestInAppPurchase(component.Index, null);
				};
				// Package and non-package products share the same action and differ only in the
				// confirmation text.
				if (cashPurchaseList.Data.dailyrewardpackagegroupid != 0)
				{
					string text3 = Game.GameText.GetText(8000015);
					Game.GUI.MessageBox.ShowOKCancel(text3, action, null);
				}
				else
				{
					string text4 = Game.GameText.GetText(8000016);
					Game.GUI.MessageBox.ShowOKCancel(text4, action, null);
				}
			}
		}
	}

	public void OnClickNormalShop()
	{
		Game.GUI.IntIndex component = UIButton.current.GetComponent<Game.GUI.IntIndex>();
		LogicMarket shop = Game.IManager<LogicManager>.Instance.Get2<LogicMarket>();
		System.Action action = delegate
		{
			shop.RequestNormalShop(component.Index);
		};
		string text = Game.GameText.GetText(8000016);
		Game.GUI.MessageBox.ShowOKCancel(text, action, null);
	}

	public void OnClickGachaShop()
	{
		Game.GUI.IntIndex component = UIButton.current.GetComponent<Game.GUI.IntIndex>();
		LogicMarket shop = Game.IManager<LogicManager>.Instance.Get2<LogicMarket>();
		System.Action action = delegate
		{
			// Index 999 calls TutorialFunctions.UnlimitedGacha instead of sending a gacha request.
			if (component.Index == 999)
			{
				Game.TutorialFunctions.UnlimitedGacha();
			}
			else
			{
				shop.RequestGacha(component.Index);
			}
		};
		string text = Game.GameText.GetText(8000016);
		Game.GUI.MessageBox.ShowOKCancel(text, action, null);
	}

	public void OnClickCashGachaShop()
	{
		Game.GUI.IntIndex component = UIButton.current.GetComponent<Game.GUI.IntIndex>();
		LogicMarket shop = Game.IManager<LogicManager>.Instance.Get2<LogicMarket>();
		System.Action action = delegate
		{
			shop.RequestGacha(component.Index);
		};
		string text = Game.GameText.GetText(8000016);
		Game.GUI.MessageBox.ShowOKCancel(text, action, null);
	}
}
