/*
 * Lists the server events active right now, adding one prefab entry for each nonzero rate.
 * RefreshEvent runs in OnBegin and again whenever a successful ServerEventInfo response arrives
 * through the handler registered in Start. Each refresh destroys the earlier entries and checks
 * the user's ServerEvent records against synchronized time. It then instantiates entries under the
 * grid and repositions it.
 */
using System;
using System.Collections.Generic;

using TORROVEL;
using Game;
using Share.Packet;
using Share.Packet.StoC;
using Game.Network;
using PacketError = Share.E_ErrorCode;

namespace Game.Lobby
{
	public class GUIServerEventList : GameGUIIElement
	{
		public UIGrid			EXT_EventGrid;
		public UIScrollView		EXT_EventList;

		public UnityEngine.GameObject EXT_EventPrefab;

		/// <summary>
		/// Entries created by AddMultipleEvent. Clear destroys them and empties the list.
		/// </summary>
		private List<UnityEngine.GameObject> m_productList = new List<UnityEngine.GameObject>();

		void Start()
		{
			AddPacketReceiveEvent<ServerEvent>("/Info/ServerEventInfo", OnServerEvent);
		}

		private void OnServerEvent()
		{
			ServerEvent response = Http.Instance.GetReceivePakcet<ServerEvent>("/Info/ServerEventInfo");
			// A missing or failed response leaves the current list unchanged.
			if (response == null || response.ErrorCode != PacketError.None)
				return;
			RefreshEvent();
		}

		public override void Show()
		{
			base.Show();
		}

		public override void Hide()
		{
			base.Hide();
		}

		protected override void ShowOption() {}
		protected override void HideOption() {}

		public override void OnBegin()
		{
			RefreshEvent();
		}
		public override void OnUpdate()
		{

		}

		public override void OnEnd()
		{
		}

		public void Clear()
		{
			foreach (var item in m_productList)
			{
				// DestroyImmediate removes the entries at once, so the Reposition later in the
				// same refresh lays out only the new ones.
				UnityEngine.Object.DestroyImmediate(item);
			}

			m_productList.Clear();
		}

		public void Reposition()
		{
			EXT_EventGrid.Reposition();
		}


		public void AddMultipleEvent(string spriteName, string titleName, DateTime endTime, bool IsUpdown)
		{
			UnityEngine.GameObject newIndex = UnityEngine.Object.Instantiate(EXT_EventPrefab) as UnityEngine.GameObject;
			GUIEventPrefab eventIndex = newIndex.GetComponent<GUIEventPrefab>();

			m_productList.Add(newIndex);

			newIndex.transform.parent = EXT_EventGrid.transform;
			newIndex.transform.localScale = UnityEngine.Vector3.one;
			newIndex.transform.localPosition = UnityEngine.Vector3.zero;

			eventIndex.EXT_Time.text = endTime.ToString("yyyy년 M월 d일 HH:mm 까지");
			eventIndex.EXT_Title.text = titleName;
			eventIndex.EXT_IconSprite.spriteName = spriteName;
			eventIndex.EXT_IconSprite.MakePixelPerfect();
			// IsUpdown only chooses between the up and down arrow sprites.
			eventIndex.EXT_UpDownSprite.spriteName = IsUpdown ? "ServerEventUp" : "ServerEventDown";
		}

		public void RefreshEvent()
		{
			Clear();

			DateTime now = SynchronizationTime.GetSysDate();
			User.Information info = IManager<UserManager>.Instance.Get<User.Information>();
			foreach (var item in info.ServerEvent)
			{
				// Events outside [StartTime, EndTime] are skipped; both bounds count as active.
				// One event can add up to five entries.
				if (now < item.StartTime || item.EndTime < now)
					continue;

				// Bonus rates display rate minus 100, and reduction rates display 100 minus rate.
				// For example, an EventUserExpRate of 150 passes 50 to text 402, and an
				// EventStaminaRate of 80 passes 20 to text 404 with the down arrow.
				if (0 != item.EventUserExpRate)
				{
					AddMultipleEvent("ServerEventRank", string.Format(GameText.GetText(402, item.EventUserExpRate - 100)), item.EndTime, true);
				}
				if (0 != item.EventDraderexExpRate)
				{
					AddMultipleEvent("ServerEventExp", string.Format(GameText.GetText(403, item.EventDraderexExpRate - 100)), item.EndTime, true);
				}
				if (0 != item.EventStaminaRate)
				{
					AddMultipleEvent("DungeonStaminaIcon", string.Format(GameText.GetText(404, 100- item.EventStaminaRate)), item.EndTime, false);
				}
				if (0 != item.EventCaratRate)
				{
					AddMultipleEvent("ServerEventRuby", string.Format(GameText.GetText(405, 100- item.EventCaratRate)), item.EndTime, false);
				}

				if (0 != item.EventGoldRate)
				{
					AddMultipleEvent("gold_icon", string.Format(GameText.GetText(401, item.EventGoldRate - 100)), item.EndTime, true);
				}
			}

			Reposition();
		}
	}

}
