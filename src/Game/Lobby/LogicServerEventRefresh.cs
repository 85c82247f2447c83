/*
 * Polls the server for event data while the player sits idle in the lobby. StartServerEvent sets
 * the next due time five minutes ahead and restarts the SendServerEvent coroutine. Each loop pass
 * waits a frame while an HTTP request is pending, the scene is not the lobby, a scene is loading
 * or a previous-button exists. It then waits in one-second steps until the due time passes, sends
 * a ServerEvent packet and pushes the due time forward again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;
using Game.User;
using Game.Table;
using Game.Lobby;
using Game.Network;

namespace Game.Lobby
{
	public class LogicServerEventRefresh : GameLogicIElement
	{
		#region Infomation

		private System.DateTime m_lastUpdate;
		/// <summary>
		/// Five minutes between server event requests.
		/// </summary>
		private System.TimeSpan TIME_GAB = new System.TimeSpan(0, 5, 0);

		#endregion Infomation

		#region constructor

		public LogicServerEventRefresh()
		{
		}

		#endregion constructor

		#region private method

		private void TimeGab()
		{
			// m_lastUpdate holds the next due time rather than the last send time: now plus
			// TIME_GAB.
			m_lastUpdate = SynchronizationTime.GetSysDate() + TIME_GAB;
		}

		#endregion private  method

		#region GameLogicIElement

		public override void OnBegin()
		{
			GetGUIElement<GUIServerEventList>();
		}

		public void StartServerEvent()
		{
			TimeGab();
			// Stopping first keeps a single polling loop alive when StartServerEvent is called
			// again.
			StopAllCoroutines();
			StartCoroutine("SendServerEvent");
		}

		private IEnumerator SendServerEvent()
		{
			while (true)
			{
				Http http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
				if (0 != http.GetCount())
				{
					yield return new WaitForEndOfFrame();
					continue;
				}
				if (SceneManager.Instance.SceneType != E_Scene.Lobby)
				{
					yield return new WaitForEndOfFrame();
					continue;
				}
				if (Game.GUI.SceneLoading.IsSceneLoading())
				{
					yield return new WaitForEndOfFrame();
					continue;
				}


				PreviousButton button = PreviousButton.GetPrevButton();
				if (button != null)
				{
					yield return new WaitForEndOfFrame();
					continue;
				}

				//timegab체크시키고 패킷요청
				if (m_lastUpdate >= SynchronizationTime.GetSysDate())
				{
					yield return new WaitForSeconds(1.0f);
					continue;
				}

				http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
				http.Send(new Share.Packet.CtoS.ServerEvent());

				// The due time is reset right after sending, so the next request waits another
				// full five minutes.
				TimeGab();
			}
		}

		public override void OnEnd()
		{
			RemoveGUIElement();
		}

		#endregion
	}
}
