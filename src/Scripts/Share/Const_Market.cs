/*
 * Fixed market prices plus three lookup tables for cash-to-carat, carat-to-money and
 * carat-to-stamina exchanges. Each table is an enum whose underlying value is the amount paid and
 * whose member name is a letter followed by the amount received, and the matching method turns one
 * into the other.
 */
using System;

namespace Share
{
	public static class Const_Market
	{
		public const int GACHAUSECARAT = 30;
		public const int GACHAUSECONTINUECARAT = 27;
		public const int GACHAUSEFRIENDPOINT = 30;
		public const int GACHAUSEREDUCTIONPOINT = 30;
		public const int EGGROOM_OVERPERCENTBOOSTER_INDEX = 310;
		public const int EGGROOM_OVERPERCENTBOOSTER_USECARAT = 10;
		public const int EGGROOM_TIMEBOOSTER_INDEX = 301;
		public const int EGGROOM_TIMEBOOSTER_USECARAT = 10;
		public const int SUBSCRIPTION_PERIOD = 30;
		public const int SUBSCRIPTION_CARAT = 25;
		public const int SUBSCRIPTION_MAIL_PERIOD = 30;
		public const int SUBSCRIPTION_SENDER = 0;
		public const string SUBSCRIPTION_DESC = "GM님 감사 지급 입니다.";

		public enum E_CashToCarat
		{
			None = 0,
			C10 = 1100,
			C33 = 3300,
			C55 = 5500,
			C120 = 11000,
			C360 = 33000,
			C650 = 55000,
			C1300 = 110000
		}

		/// <summary>
		/// Returns 0 for any amount that is not a member's value. Otherwise the cast finds the
		/// member, ToString gives its name and Substring(1) drops the prefix letter, so 3300 gives
		/// C33 and then 33. New members must keep the letter-plus-digits name form.
		/// </summary>
		public static int CASHTOCARAT(int cash)
		{
			if (Enum.IsDefined(typeof(E_CashToCarat), cash) == true)
			{
				Enum temp = (E_CashToCarat)cash;
				string value = Convert.ToString(temp);
				return Convert.ToInt32(value.Substring(1));
			}
			else
			{
				return 0;
			}
		}

		public enum E_CaratToMoney
		{
			None = 0,
			M1100 = 5,
			M5500 = 10,
			M11000 = 30,
			M33000 = 50,
			M55000 = 80,
			M77000 = 100,
		}

		/// <summary>
		/// Same lookup: 30 carat gives M11000, so 11000.
		/// </summary>
		public static int CARATTOMONEY(int carat)
		{
			if (Enum.IsDefined(typeof(E_CaratToMoney), carat) == true)
			{
				Enum temp = (E_CaratToMoney)carat;
				string value = Convert.ToString(temp);
				return Convert.ToInt32(value.Substring(1));
			}
			else
			{
				return 0;
			}
		}

		public enum E_CaratToStageStamina
		{
			None = 0,
			S5 = 10,
			S11 = 20,
			S23 = 40,
			S38 = 60,
			S56 = 80,
		}

		/// <summary>
		/// Same lookup: 40 carat gives S23, so 23.
		/// </summary>
		public static int CARATTOSTAGESTAMINA(int carat)
		{
			if (Enum.IsDefined(typeof(E_CaratToStageStamina), carat) == true)
			{
				Enum temp = (E_CaratToStageStamina)carat;
				string value = Convert.ToString(temp);
				return Convert.ToInt32(value.Substring(1));
			}
			else
			{
				return 0;
			}
		}
	}
}
