/*
 * Drives the lobby screen where gift items are given to the current draderex to raise its love
 * points. Selected gifts are kept in a map from item key to Item table id. Each change to the
 * selection updates the count label and recomputes the stat gain from the Love table rows for the
 * current and projected point totals. OnBegin fetches the GUI elements and renderer, and it has to
 * run before Show, AllDefault or the update loop use them. Sending transmits one gift per call,
 * and OnUpdate shows a tooltip once a press has been held for one second.
 */
using Game.Table;
using Game.GUI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Manager = Game.Table.Manager;

namespace Game.Lobby
{
	public class LogicFavor : GameLogicIElement
	{
		private GUIFavor_bg m_uiFavor_bg;
		private GUIFavor m_uiFavor;
		private GUIFavorToolTip m_uiTooltip;
		private RenderFavor m_render;

		public int SelectedIndex
		{
			get;
			set;
		}
		public int AddedHp
		{
			get;
			set;

		}
		public int AddedAttack
		{
			get;
			set;

		}
		public int AddedDefence
		{
			get;
			set;

		}
		public bool IsSendFavorList
		{
			get;
			set;
		}

		public bool Pressed;
		private float m_fPressedTime;

		/// <summary>
		/// Maps the key a gift was added under to the Item table id that supplies its love value;
		/// AddSendFavorList caps it at 10 entries.
		/// </summary>
		private Dictionary<int, int> m_SendfavorList = new Dictionary<int, int>();

		public LogicFavor()
		{
			MyLogicState = LogicState.Favor;
		}

		/// <summary>
		/// Sums Value_1 over the selected items, clamps the projected total to LovePointMax, and
		/// takes the stat difference between Love rows. Example: 40 points with max 50 and gifts
		/// worth 20 gives willLove 50, so the gains are Love[50] minus Love[40]. A missing
		/// projected row falls back to the current row, giving zero gain.
		/// </summary>
		public void SetFavorValue()
		{
			int plusLovePoint = 0;
			foreach (var data in GetSendfavorList())
			{
				var itemTable = Manager.Get<Item>(data.Value);
				plusLovePoint += itemTable.Value_1;
			}

			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			Game.User.DraderexItem item = inven.GetItem(Share.E_Type.DRADEREX, inven.GetCurrentDraderexID()) as  Game.User.DraderexItem;

			int currentLove = item.LovePoint;
			int willLove = item.LovePoint + plusLovePoint;
			Love lovePoint = Manager.Get<Love>(currentLove);

			if(willLove >=item.LovePointMax)
			{
				willLove = item.LovePointMax;
			}
			Love willLovePoint = Manager.Get<Love>(willLove);
			if (willLovePoint == null)
				willLovePoint = lovePoint;

			if (lovePoint == null && willLovePoint == null)
			{
				AddedHp = AddedAttack = AddedDefence = 0;
				m_uiFavor.PlusFavorValue(item, 0, 0, 0);
				return;
			}
			else if (lovePoint != null)
			{
				AddedHp = willLovePoint.Hp - lovePoint.Hp;
				AddedAttack = willLovePoint.Attack - lovePoint.Attack;
				AddedDefence = willLovePoint.Defence - lovePoint.Defence;
			}
			else
			{
				AddedHp = willLovePoint.Hp;
				AddedAttack = willLovePoint.Attack;
				AddedDefence = willLovePoint.Defence;
			}
			
			m_uiFavor.PlusFavorValue(item, AddedHp, AddedAttack, AddedDefence);
		}

		public void SetSeletedCount()
		{
			m_uiFavor_bg.SetSelectedItemCount(m_SendfavorList.Count);
			SetFavorValue();
		}

		public Dictionary<int, int> GetSendfavorList()
		{
			return m_SendfavorList;
		}

		/// <summary>
		/// 서버로 정보(draderexID, itemID) 보내주기.
		/// </summary>
		public void SendFavorPacket()
		{
			// Sends the first enumerated entry and removes it. The break stops enumeration right
			// after the dictionary is changed, so callers must call again for each remaining gift.
			// IsSendFavorList is cleared only when the map is found empty.
			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			this.IsSendFavorList = true;
			long draderexID = inven.GetCurrentDraderexID();

			if (m_SendfavorList.Count == 0)
			{
				IsSendFavorList = false;
				return;
			}
			else
			{
				var iterFavor = m_SendfavorList;
				foreach (var data in iterFavor)
				{
					// The draderex id is narrowed from long to int for the packet.
					TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.Send(new Share.Packet.CtoS.LovePointUp((int)draderexID, data.Key), true, null);
					RemoveSendFavor(data.Key);
					break;
				}
			}
		}

		/// <summary>
		/// Unchecks the grid entry whose ItemID matches each selected key, then empties the
		/// selection. It returns early while the background GUI is unset.
		/// </summary>
		public void AllDefault()
		{
			if (null == m_uiFavor_bg)
				return;
			GUIFavorGrid gridTable = m_uiFavor_bg.EXT_UIFavor_Grid.GetComponent<GUIFavorGrid>();
			List<GUIFavorInfo> listInfo = gridTable.GetFavorInfoList();

			//선택이 풀렷을경우 체크 해제.
			foreach (var data in m_SendfavorList)
			{
				var itemTable = Manager.Get<Item>(data.Value);
				for (int i = 0; i < listInfo.Count; ++i)
				{
					if (listInfo[i].ItemID == data.Key)
					{
						listInfo[i].ShowCheckMark(false);
						break;
					}
				}
			}
			ClearSendFavorList();
		}

		public void RemoveSendFavor(int nId)
		{
			if (m_SendfavorList.ContainsKey(nId))
			{
				m_SendfavorList.Remove(nId);
			}
		}

		public void ClearSendFavorList()
		{
			m_SendfavorList.Clear();
		}

		/// <summary>
		/// Refuses an eleventh gift and returns false. Adding a key that is already present makes
		/// Dictionary.Add throw.
		/// </summary>
		public bool AddSendFavorList(int nId, int nIndex)
		{
			//선물 갯수는 10개가 최대
			if (10 <= m_SendfavorList.Count)
			{
				return false;
			}
			m_SendfavorList.Add(nId, nIndex);

			return true;
		}

		public float GetPressTime()
		{
			return m_fPressedTime;
		}

		public void ResetPressTime()
		{
			m_fPressedTime = 0;
		}

		/// <summary>
		/// SetRender ends by calling Hide, which is why the panels and renderer are shown again
		/// after it.
		/// </summary>
		public void Show()
		{
			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			Game.User.DraderexItem draderexItem = inven.GetItem(Share.E_Type.DRADEREX, inven.GetCurrentDraderexID()) as Game.User.DraderexItem;

			SetRender(draderexItem.Data.UnitPath);

			RefreshList(draderexItem);
			m_uiFavor_bg.Show();
			m_uiFavor.Show();
			m_render.Show();
			HideTooltip();
		}

		public void Hide()
		{
			if (null == m_uiFavor_bg)
				return;
			m_uiFavor_bg.Hide(); 
			m_uiFavor.Hide();
			m_render.Hide();
		}

		// --------------------------------------------------------------------------------
		// Overrides

		public override void OnBegin()
		{
			m_uiFavor = GetGUIElement<GUIFavor>(-1, string.Empty);
			m_uiFavor_bg = GetGUIElement<GUIFavor_bg>(-1, string.Empty);
			m_uiTooltip = GetGUIElement<GUIFavorToolTip>(-1, string.Empty);
			m_render = RenderManager.Get<RenderFavor>();

			HideTooltip();
			Show();
			AllDefault();
		}

		public void HideTooltip()
		{
			m_uiTooltip.HideTooptip();
		}

		public void SetTooptipInfo(int nIndex, float fHeight)
		{
			m_uiTooltip.SetTooptipInfo(nIndex, fHeight);
		}


		public void SetRender(string path)
		{
			if (m_render == null)
			{
				return;
			}
			m_render.ShowDraderex(path);
			Hide();
		}

		/// <summary>
		/// The timer keeps accumulating while Pressed is set. ShowTooltip is called every frame
		/// from one second on, until ResetPressTime runs.
		/// </summary>
		public override void OnUpdate()
		{
			if (Pressed)
			{
				m_fPressedTime += Time.deltaTime;
				if (m_fPressedTime >= 1)
				{
					m_uiTooltip.ShowTooltip();
				}
			}
		}

		public override void OnEnd()
		{
			if (m_render != null)
			{
				m_render.Hide();
			}
			RemoveGUIElement();
		}
		/// <summary>
		/// The inventory slot count goes to the background label. Then SetSeletedCount recomputes
		/// the selection count and stat gain for the current selection.
		/// </summary>
		public void RefreshList(Game.User.DraderexItem digiItem)
		{
			m_uiFavor_bg.Refresh(digiItem);
			m_uiFavor.Refresh(digiItem);

			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			m_uiFavor_bg.SetCountLabel(inven.ItemSlotCount);
			SetSeletedCount();
		}



		public void HideBox()
		{

		}
	}
}
