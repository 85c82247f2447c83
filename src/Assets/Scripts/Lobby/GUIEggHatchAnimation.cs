/*
 * Runs the lobby's egg hatch presentation for a single draw or a ten-draw, pairing this panel's
 * icons and buttons with a RenderHatch renderer that draws the creatures. PlayOneHatchAnimation or
 * PlayTenHatchAnimation fills m_hatchDraderex from the Unit table and then calls
 * PlayHatchAnimation. That call hides lobby units and the inventory, caches the renderer, resets
 * buttons and icons and shows the panel, so renderer calls must come after it. Opening an icon, by
 * a click or by skipping, records its slot in m_openIcon, and the close button replaces skip once
 * every icon slot is open. HideHatch tears the view down and restores the lobby's main info and
 * current GUI.
 */
namespace Game.Lobby
{
	using Game.GUI;
	using Game.Table;
	using Manager = Game.Table.Manager;
	using Game.User;
	using System;
	using Action = System.Action;
	using System.Collections.Generic;
	using UnityEngine;

	public class GUIEggHatchAnimation : GameGUIIElement
	{
		public GameObject EXT_UIEggHatchAnimation;
		public GameObject EXT_CloseHatchButton;
		public GameObject EXT_SkipHatchButton;
		public GameObject EXT_DraderexInfo;
		public UILabel EXT_Name;
		public UILabel EXT_Grade;
		public float EXT_HatchTime = 2f;

		public GameObject[] EXT_DraderexTenIcon;

		private RenderHatch m_render;
		/// <summary>
		/// Slots of ten-draw icons already opened; used to ignore repeat opens and to choose
		/// between the skip and close buttons.
		/// </summary>
		private List<int> m_openIcon = new List<int>();
		/// <summary>
		/// Units drawn in this session, in slot order: entry i fills EXT_DraderexTenIcon[i].
		/// </summary>
		private List<Unit> m_hatchDraderex = new List<Unit>();
		/// <summary>
		/// Run once by OnClickBack and then cleared; PlayHatchAnimation also nulls it, so a caller
		/// must assign it after starting a hatch.
		/// </summary>
		public Action onClickAction;

		private E_HatchType m_hatchType;

		/// <summary>
		/// Decides whether EndHatch hands off to the tutorial or closes the view.
		/// </summary>
		bool m_isTutorial;
		/// <summary>
		/// The one-draw start takes this from its caller; the ten-draw start always sets it to
		/// "Market".
		/// </summary>
		private string m_strBeforeScene = string.Empty;

		public E_HatchType HatchType
		{
			get { return m_hatchType; }
			set { m_hatchType = value; }
		}

		public E_HatchReturnType HatchReturnType { get; set; }

		public bool IsAnimation { get; set; }

		public List<int> OpenIcon
		{
			get { return m_openIcon; }
		}

		public override void Show()
		{
			// Shows the panel with the info box hidden, then hides the lobby's main info and the
			// current GUI's object so only the hatch view is visible.
			IsAnimation = true;
			EXT_UIEggHatchAnimation.SetActive(true);
			EXT_DraderexInfo.SetActive(false);

			LogicMainLobby logicLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
			logicLobby.HideMainInfo();

			CurrentGUIVisible(false);
		}

		public override void Hide()
		{
			// Mirror of Show: restores lobby main info and re-activates the current GUI.
			IsAnimation = false;
			EXT_UIEggHatchAnimation.SetActive(false);

			LogicMainLobby logicLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
			logicLobby.ShowMainInfo();

			CurrentGUIVisible(true);
		}

		private void CurrentGUIVisible(bool visible)
		{
			GameGUIIElement curElement = IManager<LogicManager>.Instance.GetCurrentGUI();
			// With no current GUI there is nothing to toggle.
			if (curElement == null)
			{
				return;
			}

			curElement.MyObject.SetActive(visible);
		}

		public override void OnBegin()
		{
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
			// Leaving this element tears down the renderer, buttons and panel.
			HideHatch();
		}

		public void SetEggHatchInfo(E_HatchType type, E_HatchReturnType returnType)
		{
			m_hatchType = type;
			HatchReturnType = returnType;
		}

		public void TempHatch()
		{

		}

		/// <summary> 부화 애니메이션 재생 </summary>
		private void PlayHatchAnimation(bool isTutorial)
		{
			// Shared setup for both draw types; m_openIcon is cleared at the end so each session
			// starts with no slot opened.
			LogicMainLobby logicLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
			logicLobby.UnitHide();
			Inventory inven = IManager<LogicManager>.Instance.Get<Inventory>();
			inven.Hide();
			m_isTutorial = isTutorial;
			m_render = IManager<GameRenderManager>.Instance.Get<RenderHatch>();
			EXT_CloseHatchButton.SetActive(false);
			EXT_SkipHatchButton.SetActive(false);

			foreach (GameObject obj in EXT_DraderexTenIcon)
			{
				obj.SetActive(false);
			}

			Show();
			onClickAction = null;
			m_openIcon.Clear();
		}

		public void TurnOnTenButton()
		{
			// Shows every slot with its status cleared; OpenButton fills in each unit later.
			foreach (GameObject button in EXT_DraderexTenIcon)
			{
				button.SetActive(true);
				GUIDraderexStatus draderexStatus = button.GetComponent<GUIDraderexStatus>();
				draderexStatus.ClearInfo();
			}
		}

		public void OpenButton(int index)
		{
			// A slot already opened is ignored, so skipping and clicking can overlap without
			// revealing twice. The index must be valid for both the icon array and
			// m_hatchDraderex.
			if (m_openIcon.Contains(index))
			{
				return;
			}

			GUIDraderexStatus draderexStatus = EXT_DraderexTenIcon[index].GetComponent<GUIDraderexStatus>();

			draderexStatus.SetDraderexData(m_hatchDraderex[index]);

			m_render.OpenButton(m_hatchDraderex[index], index);

			m_openIcon.Add(index);

			// Recomputes the buttons: with 10 icons, the tenth distinct open brings the count to
			// 10 and swaps skip for close.
			ShowSkipHatchButton();
		}

		/// <summary> 부화 시작 </summary>
		public void PlayOneHatchAnimation(int draderexIndex, bool isTutorial, string strBeforeScene = "")
		{
			m_strBeforeScene = strBeforeScene;
			// One unit at index 0; its background is drawn only after PlayHatchAnimation has
			// assigned m_render.
			HatchType = E_HatchType.ONE_GACHA;
			m_hatchDraderex.Clear();
			Unit getDraderex = Manager.Get<Unit>(draderexIndex);
			m_hatchDraderex.Add(getDraderex);
			PlayHatchAnimation(isTutorial);
			m_render.ShowBackground(m_hatchDraderex[0]);
		}

		/// <summary> 부화 10연차 시작 </summary>
		public void PlayTenHatchAnimation(List<int> draderexIndexList)
		{
			m_strBeforeScene = "Market";
			m_hatchDraderex.Clear();
			// Units are looked up in list order, so slot i shows draderexIndexList[i].
			HatchType = E_HatchType.TEN_GACHA;

			foreach (int index in draderexIndexList)
			{
				Unit getDraderex = Manager.Get<Unit>(index);
				m_hatchDraderex.Add(getDraderex);
			}
			PlayHatchAnimation(false);

			m_render.ShowBackgroundTen(m_hatchDraderex);
			// PlayHatchAnimation hid all icons; this shows them again, cleared.
			TurnOnTenButton();
			// Nothing is opened yet, so the count is 0 and the skip button shows.
			ShowSkipHatchButton();
		}

		public void SetButtonPos(int index, float posX, float posY)
		{
			// Only x and y change; the slot keeps its z.
			EXT_DraderexTenIcon[index].transform.localPosition = new Vector3(posX, posY, EXT_DraderexTenIcon[index].transform.localPosition.z);
		}

		public void OnSkipHatch()
		{
			// 전부 OpenButton 시킨다
			for (int i = 0; i < m_hatchDraderex.Count; ++i)
			{
				// Opens every drawn unit; ones already open are passed over by OpenButton. Each
				// open refreshes the buttons, so after the last one the close button shows if the
				// drawn count equals the icon count.
				OpenButton(i);
			}
		}

		public void SetGrade(int grade)
		{
		}

		public void HatchDraderex(int index)
		{
			// Shows the info box with the unit's name text; its grade enum value, cast to int, is
			// used as the text index for the grade label.
			m_render.ShowGachaDraderex();

			EXT_DraderexInfo.SetActive(true);
			SetGrade(m_hatchDraderex[index].EvGrade.ToInt());

			EXT_Name.text = GameText.GetText(m_hatchDraderex[index].NameStringIndex);
			EXT_Grade.text = GameText.GetText((int)(m_hatchDraderex[index].EvGrade));

		}

		public void EndHatch()
		{
			// In the tutorial the view stays up and the tutorial flow continues; otherwise it
			// closes.
			if (m_isTutorial)
			{
				TutorialFunctions.SelectGacha();
			}
			else
			{
				HideHatch();
			}
		}

		public void HideHatch()
		{
			m_render.Hide();
			HideHatchButton();
			Hide();
		}

		public void HideHatchButton()
		{
			EXT_CloseHatchButton.SetActive(false);
			EXT_SkipHatchButton.SetActive(false);
		}

		private void ShowEndHatchButton()
		{
			EXT_CloseHatchButton.SetActive(true);
			EXT_SkipHatchButton.SetActive(false);
		}

		/// <summary> 건너뛰기 버튼 활성화 </summary>
		public void ShowSkipHatchButton()
		{
			// 10연차를 뽑고 버튼이 아직 남아 있는 경우
			if (m_openIcon.Count < EXT_DraderexTenIcon.Length)
			{
				EXT_CloseHatchButton.SetActive(false);
				EXT_SkipHatchButton.SetActive(true);
			}
			else
			{
				// Every slot has been opened: close replaces skip.
				ShowEndHatchButton();
			}
		}

		private void ShowGachaEndHatchButton()
		{
		}

		private void EndHatch(Spine.AnimationState state, int trackIndex)
		{
			// The handler detaches itself, so it runs once per subscription.
			state.End -= EndHatch;
			ShowEndHatchButton();
		}

		public void OnClickOpen()
		{
			// Clicks are ignored while the renderer is animating.
			if (!m_render.m_IsAnimated)
			{
				IntIndex index = UIButton.current.GetComponent<IntIndex>();

				// Captured before OpenButton adds the index, so the close-up below runs only on
				// the first open of a slot.
				bool contain = m_openIcon.Contains(index.Index);

				OpenButton(index.Index);

				if (m_hatchDraderex[index.Index].EvGrade >= E_DraderexGrade.MATURE && !contain)
				{
					// 고급 이상의 디지몬이 들어 있으면 다른 버튼 비활성화
					m_render.ShowTenOfOne(m_hatchDraderex[index.Index], index.Index);
					// A MATURE-or-higher unit gets a close-up view; all icons and both buttons are
					// hidden until OnOpenEnd restores them.
					TurnOnTenButton(false);
					HideHatchButton();
				}
			}
		}

		public void TurnOnTenButton(bool IsOn)
		{
			foreach (GameObject button in EXT_DraderexTenIcon)
			{
				button.SetActive(IsOn);
			}
		}

		public void OnOpenEnd()
		{
			// Ends the close-up: icons come back without clearing their info, the info box and the
			// renderer's creature are hidden, and the buttons are recomputed.
			TurnOnTenButton(true);
			EXT_DraderexInfo.SetActive(false);
			m_render.EXT_Draderex.gameObject.SetActive(false);
			m_render.OpenTenIcon();
			ShowSkipHatchButton();
		}

		public void OnClickBack()
		{
			// The callback runs at most once per assignment.
			if (onClickAction != null)
			{
				onClickAction();
			}

			onClickAction = null;
		}
	}
}
