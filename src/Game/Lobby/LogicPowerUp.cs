/*
 * Drives the power-up screen. SetUnit picks the unit to strengthen and fills the GUI with eligible
 * material units from the inventory, SetUseUnit records the chosen material, and PowerUp sends
 * both IDs to the server. On success, PowerUpSuccess plays the "powerup" compose render and
 * attaches a Spine event callback that reveals the power-up label. The detail-unit render is
 * hidden while this screen works and is shown again in OnEnd. OnBegin must run before SetUnit,
 * because SetUnit writes to the GUI it fetches.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using Game.User;
using Game.Table;
using Game.Lobby;
using Game.Network;
using Spine;
using Share;

namespace Game.Lobby
{
	public class LogicPowerUp : GameLogicIElement
	{
		private GUIPowerUp		m_powerUpGUI;
		private RenderCompose	m_render;
		private DraderexItem		m_powerUpDraderex;
		private DraderexItem		m_powerUpUseDraderex;

		public LogicPowerUp()
		{
			MyLogicState = LogicState.PowerUp;
		}

		public DraderexItem GetPowerUpUseDraderex()
		{
			return m_powerUpUseDraderex;
		}

		public override void OnBegin()
		{
			m_powerUpGUI = GetGUIElement<GUIPowerUp>();
			m_render = RenderManager.Get<RenderCompose>();
		}
		public override void OnEnd()
		{
			RenderDraderexDetailUnit detail = RenderManager.Get<RenderDraderexDetailUnit>();
			if( detail != null )
			{
			    detail.Show();
			}
			RemoveGUIElement();
		}

		public void SetUnit(DraderexItem draderex)
		{
			RenderDraderexDetailUnit detail = RenderManager.Get<RenderDraderexDetailUnit>();
			detail.Hide();

			m_powerUpDraderex = draderex;
			// Clearing the material here means a material picked for an earlier target is never
			// sent with the new one.
			m_powerUpUseDraderex = null;
			m_powerUpGUI.SetPowerUpDraderex(draderex);

			SetUnitList();
		}

		public void SetUseUnit(DraderexItem draderex)
		{
			m_powerUpUseDraderex = draderex;
		}

		/// <summary>
		/// Builds the material candidates for the target set in SetUnit by skipping non-unit items,
		/// locked units, units DraderexCheck rejects for common teams, the target itself,
		/// non-matching units and units placed in a ready team.
		/// </summary>
		private void SetUnitList()
		{
			List<IItem> unitList = new List<IItem>();

			Game.User.Inventory Inventory = this.UserManager.Get<Game.User.Inventory>();
			TeamSetting teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
			Dictionary< long, DraderexItem > readyDraderexList = teamSetting.GetReadyDraderexList();
			foreach (var DraderexKeyInfo in Inventory.ItemList)
			{
				if (DraderexKeyInfo.Value.Type != Share.E_Type.DRADEREX)
				{
					continue;
				}
				Game.User.DraderexItem draderex = DraderexKeyInfo.Value as Game.User.DraderexItem;

				// 잠금 유닛
				if (draderex.LockState == E_DraderexState.LOCK)
				{
					continue;
				}

				if (false == teamSetting.DraderexCheck(eTeamUseType.TS_COMMON, draderex.ID))
				{
					continue;
				}

				// 비교 유닛
				if (draderex.ID == m_powerUpDraderex.ID)
				{
					continue;
				}

				// A unit with a different index is kept only when its Data.PowerUp is 999, while
				// units sharing the target's index pass this check whatever their PowerUp value.
				if (draderex.Index() != m_powerUpDraderex.Index() && draderex.Data.PowerUp != 999 )
				{
					continue;
				}

				// 배치된 유닛
				if (readyDraderexList.ContainsKey(DraderexKeyInfo.Key.Value))
				{
					continue;
				}

				unitList.Add(DraderexKeyInfo.Value);
			}
			m_powerUpGUI.SetUseDraderex(unitList);
		}


		public void PowerUp()
		{
			Http http = TORROVEL.SingleMonoBehaviour<Http>.Instance;
			// SetUnit and SetUseUnit must both have run first, or the null material throws here,
			// and both long IDs are cast to int for the packet.
			http.Send(new Share.Packet.CtoS.DraderexPowerUp((int)m_powerUpDraderex.ID, (int)m_powerUpUseDraderex.ID));
		}

		public void PowerUpSuccess(int powerUp)
		{
			// The callback handed to the GUI hides the compose render that the next line shows.
			m_powerUpGUI.SetPowerUpDirect( powerUp, () => { m_render.Hide(); } );
			m_render.Show("powerup", EventAnimation);
			m_render.ShowDraderex( m_powerUpDraderex.Data.UnitPath );
			Game.Sound.Player.Effect(Game.Sound.E_Type.INGAME_POWERUP);
			RenderDraderexDetailUnit detail = RenderManager.Get<RenderDraderexDetailUnit>();
			detail.Hide();
		}

		/// <summary>
		/// Spine event handler registered in PowerUpSuccess. Only an event named "pc" reacts,
		/// turning on the power-up label at that point of the animation.
		/// </summary>
		public void EventAnimation(Spine.AnimationState state, int trackIndex, Spine.Event e)
		{
			if (e.Data.Name == "pc")
			{
				m_powerUpGUI.ActivePowerUpLabel();
			}
		}
	}
}
