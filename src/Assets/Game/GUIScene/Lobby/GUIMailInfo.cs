/*
 * Fills one mail row in an infinite scroll list from a MailData record and wires its receive
 * button. SetMailItem is the entry point: it writes the sender, a remaining-time or fixed text,
 * the icon chosen by mail type, the description and the count, then stores the mail ID in the
 * row's LongIndex component. Clear blanks the icon and most labels before a row is reused.
 */
using UnityEngine;
using System;
using Game.CutScene;

namespace Game.Lobby
{
	public class GUIMailInfo : InfiniteObjectInfo 
	{
		public UI2DSprite	EXT_ItemIcon;

		public UILabel	EXT_Text;

		public UILabel	EXT_Date;

		public UILabel EXT_RegistDate;

		public UILabel	EXT_SenderName;

		public UIButton	EXT_RecevieBUtton;

		public UILabel	EXT_Count;

		public GUIMailInfo 			GuiInfo;

		float m_starSpace;

		void Awake()
		{

		} 

		public void SetItemIcon(string iconPath)
		{
			// An empty path leaves the previous sprite in place, which happens for mail types
			// GetIconByMailType does not map or whose table row is missing.
			if (iconPath == string.Empty)
			{
				return;
			}
			EXT_ItemIcon.sprite2D = Game.SceneUtility.SpriteResource.Generate( iconPath );
		}

		public void SetSenderName(string sender)
		{
			EXT_SenderName.text = sender;
		}

		public void SetDescription(string text)
		{
			EXT_Text.text = text;
		}

		public void SetDeleteTime(string time)
		{
			EXT_Date.text = time;
		}

		public void SetRegistTime(string date)
		{
			EXT_RegistDate.text = date;
		}

		/// <summary>
		/// value1 holds the amount for currency, point and stamina mails and value2 holds it for
		/// emblem mails; every other type keeps count 0 and gets an empty label.
		/// </summary>
		public void SetCount(E_MailIconType type, int value1, int value2)
		{
			int count = 0;
			switch(type)
			{
			case E_MailIconType.MAILICONTYPE_GAMEMONEY:
			case E_MailIconType.MAILICONTYPE_CASH:
			case E_MailIconType.MAILICONTYPE_FRIENDSHIP_POINT:
            case E_MailIconType.MAILICONTYPE_EVENT_POINT:
            case E_MailIconType.MAILICONTYPE_INFINITY_POINT:
            case E_MailIconType.MAILICONTYPE_STAMINA_PER:
            case E_MailIconType.MAILICONTYPE_STAMINA_ADD:
				count = value1;
				break;
           case E_MailIconType.MAILICONTYPE_EMBLEM:
                count = value2;
                break;
			}

            // For stamina-percent mails value1 is a percentage of the stage stamina maximum: with
            // value1 = 50 and a maximum of 120, per is 0.5 and the label reads X 60, with any
            // fraction dropped.
            if (type == E_MailIconType.MAILICONTYPE_STAMINA_PER)
            {
                User.Information userInformation = IManager<UserManager>.Instance.Get<User.Information>();
                int maxStamina = userInformation.GetMaxStamina(Share.Const_Stamina.E_StaminaType.STAGE_STAMINA);
                float per = value1 / 100f;
                float value = maxStamina * per;
                count = (int)value;
                EXT_Count.text = "X " + count.ToString();
            }
            else if (count <= 0)
            {
                // A zero or negative count shows nothing rather than X 0.
                EXT_Count.text = string.Empty;
            }
            else
            {
                EXT_Count.text = "X " + count.ToString();
            }
		}

		public void SetButtonEvent(EventDelegate e)
		{
			// Clearing first keeps a recycled row from also firing the previous mail's handler.
			EXT_RecevieBUtton.onClick.Clear();
			EXT_RecevieBUtton.onClick.Add(e);
		}

		public void Clear()
		{
			EXT_ItemIcon.sprite2D = null;
			EXT_Text.text = string.Empty;
			EXT_Date.text = string.Empty;
			EXT_SenderName.text = string.Empty;
			EXT_Count.text = string.Empty;
		}

		public void SetMailItem(User.MailData data)
		{
			SetSenderName( data.Sender );
			// Year 1 is DateTime's default value, meaning no deletion time was set, so a fixed
			// text is shown instead of a countdown.
			if (data.DeleteTime.Year == 1)
			{
				SetRegistTime( GameText.GetText( (int)StringIndex.GUI_30301 ) );
			}
			else
			{
				SetRegistTime( GetRemainingTime( data.DeleteTime ) );
			}
			// MailType is cast to E_MailIconType for both icon and count, and ItemValue1 doubles
			// as the table index for unit, artifact, item and emblem icons.
			SetItemIcon( GetIconByMailType((E_MailIconType)data.MailType, data.ItemValue1));
			SetDescription( data.Description );
			SetCount( (E_MailIconType)data.MailType, data.ItemValue1, data.ItemValue2 );

			// The row object must carry a LongIndex component, since the result is used without a
			// null check.
			Game.GUI.LongIndex idx = GetComponent<Game.GUI.LongIndex>();
			idx.Index = data.MailID;
		}

		/// <summary>
		/// Returns a fixed resource path for currency, point, gacha, stamina and select-box types
		/// and a table-lookup path for unit, artifact, item and emblem types; unmapped types and
		/// missing table rows give an empty string.
		/// </summary>
		public string GetIconByMailType(E_MailIconType type, int nIndex)
		{
			string strPath = string.Empty;
			switch(type)
			{
				// 게임머니
			case E_MailIconType.MAILICONTYPE_GAMEMONEY:
				strPath = "Data/GUI/Icon/Item/info_icon2.png";
				break;
				// 캐쉬
			case E_MailIconType.MAILICONTYPE_CASH:
				strPath = "Data/GUI/Icon/Item/Cash.png";
				break;
				// 친밀도
			case E_MailIconType.MAILICONTYPE_FRIENDSHIP_POINT:
				strPath = "Data/GUI/Icon/Item/FriendPoint.png";
				break;
            case E_MailIconType.MAILICONTYPE_EVENT_POINT:
                strPath = "Data/GUI/Event/EventCoin.png";
                break;
            case E_MailIconType.MAILICONTYPE_INFINITY_POINT:
                strPath = "Data/GUI/Icon/Common/infinity_cristal.png";
                break;
				// 디지몬가챠
			case E_MailIconType.MAILICONTYPE_DRADEREX_GACHA:
			case E_MailIconType.MAILICONTYPE_ARTIFACT_GACHA:
				strPath = "Data/GUI/Icon/Item/Gacha.png";
				break;
                // 디지몬 랜덤 배치권
            case E_MailIconType.MAILICONTYPE_RANDOM_GACHA:
                strPath = "Data/GUI/Icon/Item/emblem_random.png";
                break;
				// 디지몬
			case E_MailIconType.MAILICONTYPE_DRADEREX:
				{
					Table.Unit table = Table.Manager.Get<Table.Unit>(nIndex);
					if (null == table)
					{
						return string.Empty;
					}
					strPath = table.FaceName;
				}
				break;
				// 아티팩트
			case E_MailIconType.MAILICONTYPE_ARTIFACT:
				{
					Table.Artifact table = Table.Manager.Get<Table.Artifact>(nIndex);
					if (null != table)
					{
						strPath = table.IconRes;
					}
				}
				break;
				// 아이템
			case E_MailIconType.MAILICONTYPE_FAVOR_ITEM:
				{
					Table.Item table = Table.Manager.Get<Table.Item>(nIndex);
					if (null == table)
					{
						return string.Empty;
					}
					strPath = table.IconName;
				}
				break;
				// 엠블렘
			case E_MailIconType.MAILICONTYPE_EMBLEM:
				{
					Table.Emblem table = Table.Manager.Get<Table.Emblem>(nIndex);
					if (null == table)
					{
						return string.Empty;
					}
					strPath = table.icoName;
				}
				break;
            case E_MailIconType.MAILICONTYPE_STAMINA_PER:
                strPath = "Data/GUI/Icon/Item/DungeonStaminaIcon.png";
                break;
            case E_MailIconType.MAILICONTYPE_STAMINA_ADD:
                strPath = "Data/GUI/Icon/Item/DungeonStaminaIcon.png";
                break;
                // 선택형아이템상자
            case E_MailIconType.MAILICONTYPE_ITEM_SELECT:
                strPath = "Data/GUI/Icon/Item/select_rewardItem.png";
                break;
            }
			return strPath;
		}

		private string GetRemainingTime(DateTime deleteTime)
		{
			// The span is negative once the deletion moment has passed, so every threshold below
			// fails and the final text is returned.
			TimeSpan time = deleteTime.Subtract (DateTime.Now);

			// Branches go by total duration: 2.5 days joins days 2, hours 12 and minutes 0; 5
			// hours 10 minutes falls to the hour branch; 30 minutes falls to the minute branch
			// with TotalMinutes 30.
			if (1 < time.TotalDays)
			{
				return GameText.GetText( (int)StringIndex.GUI_70459, new object[] { ( int )time.TotalDays } ) + " " + GameText.GetText( (int)StringIndex.GUI_70460, new object[] { time.Hours } ) + " " + GameText.GetText( (int)StringIndex.GUI_70461, new object[] { time.Minutes } );
			}
			if (1 < time.TotalHours)//3600
			{
				return GameText.GetText( (int)StringIndex.GUI_70460, new object[] { time.Hours } ) + " " + GameText.GetText( (int)StringIndex.GUI_70461, new object[] { time.Minutes } ) + "남음";
			}
			if (1 < time.TotalMinutes)//60
			{
				return GameText.GetText( (int)StringIndex.GUI_70461, new object[] { ( int )time.TotalMinutes } );
			}
			if (1 < time.Seconds)
			{
				return GameText.GetText( (int)StringIndex.GUI_70461, new object[] { ( int )time.TotalMinutes } );
			}

			return GameText.GetText( (int)StringIndex.GUI_70462 );
		}

		private string GetRegistDate(DateTime registDate)
		{
			return registDate.Month + "월 " + registDate.Day + "일 " + registDate.Hour + "시";
		}
	}
}
