/*
 * Lobby view that loads and loops the configured Spine animations in Start and fills the unit
 * slots through AddUnitSlot. It also hides or shows the slots and the menu every frame, depending
 * on indicator objects. m_EmptySlots records which slot indices received no unit, so the bulk show
 * path keeps those slots hidden. Each slot's AddUnitSlot call decides whether OnUpdate will show
 * that slot.
 */
using UnityEngine;
using System;

namespace Game.Lobby
{
	// Note : 로비에서 변신했을때 사용되는 화면.
	public class GUIRealworld : GameGUIIElement
	{
		/// <summary>
		/// Serializable so entries can be filled in the Inspector. path is the asset loaded into
		/// animation, and name is the animation looped on track 0.
		/// </summary>
		[Serializable]
		public class AnimationBind
		{
			public SkeletonAnimation animation;
			public string path = string.Empty;
			public string name = string.Empty;
		}

		public GameObject EXT_LobbyMenu; // 메뉴 버튼
		public GameObject EXT_Menu; // 메뉴 지지대
		public GameObject EXT_LobbyMenuEffect; // 이펙트
		public GUILobbyUnitSlot[] EXT_UnitSlot = new GUILobbyUnitSlot[5];
		public GameObject[] EXT_Indicator;
		public AnimationBind[] EXT_Animations;
		private System.Collections.Generic.HashSet<int> m_EmptySlots = new System.Collections.Generic.HashSet<int>();

		void Start()
		{
			foreach (AnimationBind binds in EXT_Animations)
			{
				SkeletonDataAsset dataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(binds.path);
				binds.animation.skeletonDataAsset = dataAsset;
				// Reset and Update rebuild the skeleton and its animation state from the new data
				// asset before the looping animation is set on track 0.
				binds.animation.Reset();
				binds.animation.Update();
				binds.animation.state.SetAnimation(0, binds.name, true);
			}
		}

		// Note : 게임 시작시 UnitSetion을 세팅한다.
		public void AddUnitSlot(int index, Game.User.DraderexItem draderexItem)
		{
			GUILobbyUnitSlot guiUnitSlot = EXT_UnitSlot[index];
			// A null item marks the slot empty and hides it, and AllShowUnitSlot then skips it.
			// index must be within EXT_UnitSlot.
			if (draderexItem == null)
			{
				m_EmptySlots.Add(index);
				guiUnitSlot.Hide();
				return;
			}
			// Removing the index clears an earlier empty mark when a slot is refilled.
			m_EmptySlots.Remove(index);

			SkeletonDataAsset dataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(draderexItem.Data.UnitPath);
			guiUnitSlot.Show();
			guiUnitSlot.SetUnitSlot(index, dataAsset, draderexItem.Data.Index, draderexItem);
		}

		// Note : 로비에서 메뉴 버튼.
		public void ShowLobbyMenu()
		{
			EXT_LobbyMenu.gameObject.SetActive(true);
			EXT_Menu.gameObject.SetActive(true);
			EXT_LobbyMenuEffect.gameObject.SetActive(true);
		}

		public void HideLobbyMenu()
		{
			EXT_LobbyMenu.gameObject.SetActive(false);
			EXT_Menu.gameObject.SetActive(false);
			EXT_LobbyMenuEffect.gameObject.SetActive(false);
		}

		public void HideUnitSlot( int index )
		{
			GUILobbyUnitSlot guiUnitSlot = EXT_UnitSlot[index];
			guiUnitSlot.Hide();
		}

		public void ShowUnitSlot(int index)
		{
			GUILobbyUnitSlot guiUnitSlot = EXT_UnitSlot[index];
			guiUnitSlot.Show();
		}

		public void AllHideUnitSlot()
		{
			for (int i = 0; i < EXT_UnitSlot.Length; ++i)
			{
				HideUnitSlot(i);
			}
		}

		public void AllShowUnitSlot()
		{
			for (int i = 0; i < EXT_UnitSlot.Length; ++i)
			{
				if (!m_EmptySlots.Contains(i))
					ShowUnitSlot(i);
			}
		}

		public override void OnBegin() {}
		public override void OnUpdate()
		{
			// If any assigned indicator is active, the slots and menu are hidden for this frame;
			// otherwise every non-empty slot and the menu are shown. Because this runs on every
			// update, it overrides earlier Show or Hide calls on those objects.
			foreach (GameObject indicator in EXT_Indicator)
			{
				if (null == indicator)
					continue;
				if (indicator.activeSelf == true)
				{
					AllHideUnitSlot();
					HideLobbyMenu();
					return;
				}
			}

			AllShowUnitSlot();
			ShowLobbyMenu();
		}

		public override void OnEnd() {}
	}
}
