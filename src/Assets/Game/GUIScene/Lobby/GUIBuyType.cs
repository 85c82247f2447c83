/*
 * Holds the market conversion choices and price type for one buy option, set on the object for
 * other code to read.
 */
using Share;
using UnityEngine;

namespace Game.Lobby
{
	public class GUIBuyType : MonoBehaviour 
	{
		public Const_Market.E_CashToCarat 			CashToCarat;
		public Const_Market.E_CaratToMoney 			CaratToMoney;
		public Const_Market.E_CaratToStageStamina	CaratToStamina;

		public E_PriceType EXT_PriceType;
	}
}
