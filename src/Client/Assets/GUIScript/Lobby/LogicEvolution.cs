/*
 * Runs the evolution screen. SelectDraderex lists every unit the chosen Draderex can evolve into,
 * and SelectEvolutionTarget turns the chosen target's table row into material slots
 * (evolMatterData). The material picker fills those slots, and after each change
 * CheckEvolutionButton runs IsRightMaterial again. Evolution() sends the request. EvolutionSuccess
 * plays the animation, which ends in EndEvolution or a tutorial callback and then returns to the
 * detail screen. PushEvolution stores the id that OnBegin selects.
 */
using Game.Table;
using Game.User;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Game.Lobby
{
	public class EvolutionMatter
	{
		/// <summary>
		/// Id of the Draderex placed in this slot, where 0 means nothing is picked yet. In
		/// matterIndex and matterRank, -1 means that constraint is not used.
		/// </summary>
		public long selectedID;
		public int matterIndex;
		public int matterRank;
		public int mNeedEmblemType;
		public int mNeedEmblemValue;

		public EvolutionMatter(int matterType, int matterValue, int NeedEmblemType, int NeedEmblemValue)
		{
			selectedID = 0;
			mNeedEmblemType = NeedEmblemType;
			mNeedEmblemValue = NeedEmblemValue;
			switch (matterType)
			{
				case (int)eEvolutionMatterType.NONE:
					matterIndex = -1;
					matterRank = -1;
					break;
				// For example, BASE with value 1203 gives matterIndex 1203 and matterRank -1, so
				// the slot accepts only units with index 1203. RANK instead fixes the required
				// EvGrade.
				case (int)eEvolutionMatterType.BASE:
					matterIndex = matterValue;
					matterRank = -1;
					break;
				case (int)eEvolutionMatterType.RANK:
					matterIndex = -1;
					matterRank = matterValue;
					break;
			}
		}
	};

	public class LogicEvolution : GameLogicIElement
	{
		private Game.User.Evolution m_evolution;
		private GUIEvolution m_uiEvolution;
		private GUIEvolutionAnimation m_aniEvolution;

		private Information m_information;
		private int m_cost;

		private Inventory m_inventory;
		private GUIItemInfo m_uiSpendable;
		private GUIEvolToolTip m_uiTooltip;

		/// <summary>
		/// Candidate units to evolve into, in table order. evolutionTargetIndex points into this
		/// list, and -1 means no target is chosen.
		/// </summary>
		private List<Game.Table.Unit> evolUnit = new List<Game.Table.Unit>();

		private List<EvolutionMatter> evolMatterData = new List<EvolutionMatter>();
		/// <summary>
		/// Id of the evolved Draderex that EndEvolution still has to show. It is 0 when nothing is
		/// pending.
		/// </summary>
		public long m_evolutionId = 0;
		private int m_selectMaterialIndex = -1;
		private int evolutionTargetIndex;

		/// <summary>
		/// Hold-to-show tooltip state. OnUpdate adds frame time to m_fPressedTime while Pressed is
		/// true.
		/// </summary>
		public bool Pressed;
		private float m_fPressedTime;

		GUIEvolutionAnimation AniEvolution
		{
			get
			{
				if (null == m_aniEvolution)
				{
					m_aniEvolution = IManager<GUIManager>.Instance.GetGUIElement<GUIEvolutionAnimation>();
				}
				return m_aniEvolution;
			}
		}

		public long SelectDraderexID { get; set; }

		public LogicEvolution()
		{
			MyLogicState = LogicState.Evolution;
		}

		public void ResetPressTime()
		{
			m_fPressedTime = 0;
		}

		public Game.Table.Unit GetEvolutionTarget()
		{
			if (evolutionTargetIndex == -1)
				return null;
			return evolUnit[evolutionTargetIndex];
		}

		//현재 진화 재료들 ID 리턴.
		public List<int> GetMaterialList()
		{
			// There is one entry per slot, including empty ones, which give 0. The long ids are
			// cast to int to fit the request packet.
			List<int> materialList = new List<int>();
			foreach (var matter in evolMatterData)
			{
				materialList.Add((int)matter.selectedID);
			}
			return materialList;
		}

		public DraderexItem SelectedDraderex { get; set; }

		public bool IsRightMaterial()
		{
			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			// With no slots built there is nothing to evolve, so the button stays disabled.
			if (evolMatterData.Count == 0)
			{
				return false;
			}

			foreach (var matter in evolMatterData)
			{
				// Each constrained slot needs a picked item that matches. For example, a slot with
				// rank 3 accepts an item whose EvGrade is 3 and rejects one with grade 2. A slot
				// with both constraints must pass both checks, and a slot with neither is not
				// checked.
				if (matter.matterRank != -1)
				{
					if (matter.selectedID == 0)
					{
						return false;
					}
					DraderexItem draderex = inven.GetItem(Share.E_Type.DRADEREX, matter.selectedID) as DraderexItem;
					if (matter.matterRank != (int)(draderex.Data.EvGrade))
					{
						return false;
					}
				}
				if (matter.matterIndex != -1)
				{
					if (matter.selectedID == 0)
					{
						return false;
					}
					DraderexItem draderex = inven.GetItem(Share.E_Type.DRADEREX, matter.selectedID) as DraderexItem;
					if (matter.matterIndex != draderex.Index())
					{
						return false;
					}
				}
			}
			return true;
		}


		public void Show()
		{
		}

		public void Hide()
		{
			m_uiEvolution.Hide();
		}

		public bool IsBaseUnit(DraderexItem draderexItem)
		{
			if (!IsUnitMaxLevelLimit(draderexItem))
				return false;

			return true;
		}
		/// <summary>
		/// 소비 가능 체크.
		/// </summary>
		/// <param name="draderexItem"></param>
		/// <returns>등급, 캐릭터, 레벨 도달을 모두 만족하면 true</returns>
		public bool IsSpendableCheck(DraderexItem draderexItem)
		{
			//등급 체크.
			if (!IsEqualGrade(draderexItem))
				return false;

			//캐릭터 체크.
			if (!IsMeterial(draderexItem))
				return false;

			//만렙 체크.
			if (!IsUnitMaxLevelLimit(draderexItem))
				return false;

			return true;
		}

		/// <summary>
		/// The material's unit index must equal the EvolutionMaterial row found by the item's own
		/// EvGrade.
		/// </summary>
		bool IsMeterial(DraderexItem draderexItem)
		{
			Table.EvolutionMaterial materialInfo = Manager.Get<Table.EvolutionMaterial>((int)(draderexItem.Data.EvGrade));
			if (materialInfo.MaterialIndex != draderexItem.Index())
				return false;

			return true;
		}

		bool IsEqualGrade(DraderexItem draderexItem)
		{
			if (SelectedDraderex.Data.EvGrade != draderexItem.Data.EvGrade)
				return false;

			return true;
		}

		bool IsUnitMaxLevelLimit(DraderexItem draderexItem)
		{
			// An item counts as maxed when Level >= MaxLevel. With MaxLevel 30, level 30 gives
			// true and level 29 gives false.
			if (draderexItem.MaxLevel > draderexItem.Level)
				return false;

			return true;
		}
		public bool IsStartEvolution()
		{
			if (null == SelectedDraderex)
				return false;

			if (IsRightMaterial())
				return true;

			return false;
		}
		public bool IsEvolutionLevel()
		{
			if (null == SelectedDraderex)
				return false;

			if (IsUnitMaxLevelLimit(SelectedDraderex))
				return true;

			return false;
		}

		public int NeedEmblemType()
		{
			// This and the three emblem and money checks below read the Evolution row for the
			// current pair of source and target. They need SelectedDraderex set and a valid
			// evolutionTargetIndex.
			Game.Table.Evolution table = Manager.Get<Game.Table.Evolution>(SelectedDraderex.Index(), evolUnit[evolutionTargetIndex].Index);
			return table.ReqEmblemType;
		}

		public int NeedEmblemCout()
		{
			Game.Table.Evolution table = Manager.Get<Game.Table.Evolution>(SelectedDraderex.Index(), evolUnit[evolutionTargetIndex].Index);
			return table.ReqEmblemAmount;
		}

		public bool IsNeedEmblem()
		{
			Game.Table.Evolution table = Manager.Get<Game.Table.Evolution>(SelectedDraderex.Index(), evolUnit[evolutionTargetIndex].Index);
			// An emblem type of 0 means no emblem is required, so the check passes.
			if (table.ReqEmblemType == 0)
			{
				return true;
			}

			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			int count = inven.GetEmblemCount(table.ReqEmblemType);

			// For example, a requirement of 5 emblems with 4 owned gives false.
			if (count < table.ReqEmblemAmount)
			{
				return false;
			}
			return true;
		}

		public string GetNeedEmblemAlretMsg()
		{
			Game.Table.Evolution table = Manager.Get<Game.Table.Evolution>(SelectedDraderex.Index(), evolUnit[evolutionTargetIndex].Index);
			if (table.ReqEmblemType == 0)
			{
				return string.Empty;
			}

			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			int count = inven.GetEmblemCount(table.ReqEmblemType);

			var emblemData = Manager.Get<Emblem>(table.ReqEmblemType);

			System.Text.StringBuilder text = new StringBuilder();
			// Builds three lines from text entries, filled with the emblem name, the owned count
			// and the required amount.
			text.AppendFormat(GameText.GetText(3004), GameText.GetText(emblemData.NameStrIndex), count, table.ReqEmblemAmount);
			text.AppendFormat("\n");
			text.AppendFormat(GameText.GetText(3013), GameText.GetText(emblemData.NameStrIndex));
			text.AppendFormat("\n");
			text.AppendFormat(GameText.GetText(3014), count);

			return text.ToString();
		}

		public bool IsNeedMoney()
		{
			Game.Table.Evolution table = Manager.Get<Game.Table.Evolution>(SelectedDraderex.Index(), evolUnit[evolutionTargetIndex].Index);
			// Passes when the player's money is at least the row's Money cost.
			if (m_information.Money < table.Money)
				return false;

			return true;
		}
		public void PlayEvolutionAnimation(long evolutionId, string beginPath, string evolutionPath, System.Action endEvolution = null)
		{
			AniEvolution.Show();
			m_evolutionId = evolutionId;
			AniEvolution.PlayEvolution(beginPath, evolutionPath, endEvolution);
		}

		// 진화 요청 : 진화할 드라덱스, 진화 대상, 재료들
		public void Evolution()
		{
			Network.Http http = TORROVEL.SingleMonoBehaviour<Network.Http>.Instance;
			http.Send(new Share.Packet.CtoS.EvolutionDraderexUpgrade((int)SelectedDraderex.ID, GetEvolutionTarget().Index, GetMaterialList()));
		}

		// 진화 결과 : 진화 전 모습에서 진화 후 모습으로 연출하고, 끝나면 진화한 드라덱스의 상세 정보로
		public void EvolutionSuccess(long evolutionId, Game.Table.Unit before)
		{
			DraderexItem draderex = m_inventory.GetItem(Share.E_Type.DRADEREX, evolutionId) as DraderexItem;
			// The item is looked up by the id the server returned, so it already shows the evolved
			// unit. Its new index goes to m_evolution.
			m_evolution.Set(draderex.Index());
			// 튜토리얼 중에는 완료 버튼이 남아 튜토리얼이 그 버튼을 가리킨다 (TutorialFunctions.EvolutionEnd)
			System.Action endEvolution = EndEvolution;
			if (m_information.TutorialStep != Share.Const_Tutorial.TUTORIAL_STEP.TUTORIAL_END)
				endEvolution = TutorialFunctions.EvolutionEnd;
			PlayEvolutionAnimation(evolutionId, before.UnitPath, draderex.Data.UnitPath, endEvolution);
		}

		public void EndEvolution()
		{
			// The animation is hidden even when nothing is pending. The id is cleared only after
			// navigating, so a second call only hides.
			AniEvolution.Hide();

			if (0 >= m_evolutionId)
				return;

			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			DraderexItem draderex = inven.GetItem(Share.E_Type.DRADEREX, m_evolutionId) as DraderexItem;

			BackToDraderexDetail(draderex);

			m_evolutionId = 0;
			AniEvolution.Clear();
			m_inventory.Hide();
		}

		public bool SelectDraderex(long id)
		{
			DraderexItem item = m_inventory.GetItem(Share.E_Type.DRADEREX, id) as DraderexItem;
			// Clear resets the selection, slots and UI before the new item is set.
			Clear();

			SelectedDraderex = item;
			m_cost = 1000;

			Table.Table evolTable = Manager.GetTable<Game.Table.Evolution>();
			evolUnit.Clear();
			// Resetting to -1 keeps SelectEvolutionTarget(0) below from taking its "same index"
			// early return.
			evolutionTargetIndex = -1;
			foreach (var evolTemp in evolTable.Elements)
			{
				Game.Table.Evolution evol = evolTemp.Value as Game.Table.Evolution;
				// Keeps every Evolution row whose source Index matches the selected unit and lists
				// its Evol_Index unit as a target.
				if (evol != null && evol.Index == SelectedDraderex.Index())
				{
					Unit unit = Manager.Get<Unit>(evol.Evol_Index);
					evolUnit.Add(unit);
				}
			}

			m_uiEvolution.SetSelectDraderex(SelectedDraderex, evolUnit);
			SelectEvolutionTarget(0);
			return true;
		}

		public void SelectEvolutionTarget(int index)
		{
			if (index < evolUnit.Count)
			{
				// Choosing the current target again returns early, so picked materials are kept
				// and not rebuilt.
				if (evolutionTargetIndex == index)
					return;
				evolutionTargetIndex = index;

				Game.Table.Evolution evol = Manager.Get<Game.Table.Evolution>(SelectedDraderex.Index(), evolUnit[evolutionTargetIndex].Index);
				evolMatterData.Clear();
				// Builds one slot per MATERIAL_MAX from the row's parallel MaterialType and
				// MaterialValue arrays.
				for (int i = 0; i < Game.Table.Evolution.MATERIAL_MAX; ++i)
					evolMatterData.Add(new EvolutionMatter(evol.MaterialType[i], evol.MaterialValue[i], evol.ReqEmblemType, evol.ReqEmblemAmount));
				m_uiEvolution.SetMatterData(evolMatterData);
				m_uiEvolution.SetArrow(index);

				UpdateNeedMoney(evol.Money);

				if (evol.ReqEmblemType != 0)
					m_uiEvolution.SetNeedEmblem(evol.ReqEmblemType, evol.ReqEmblemAmount);
				else
					m_uiEvolution.HideNeedEmblemInfo();
			}
			else
			{
				// Reached when the index is past the list, for example index 0 when the Draderex
				// has no evolution rows. The cost shows 0, the emblem info is hidden and the
				// target stays unchanged.
				UpdateNeedMoney(0);
				m_uiEvolution.HideNeedEmblemInfo();
			}

			CheckEvolutionButton();
		}

		public void SetToolTipInfo(int index, float fWidth, int term, float fHeight)
		{
			if (evolMatterData.Count <= index)
			{
				// Clearing Pressed stops OnUpdate's hold timer, so no tooltip opens for an empty
				// or unconstrained slot.
				Pressed = false;
				return;
			}
			if (evolMatterData[index].matterRank == -1
				&& evolMatterData[index].matterIndex == -1)
			{
				Pressed = false;
				return;
			}
			m_uiTooltip.SetTooptipInfo(evolMatterData[index].matterIndex, evolMatterData[index].matterRank, fWidth, term, fHeight);
		}

		public void SetToolTipInfo(string msg, float fWidth, float fHeight)
		{
			m_uiTooltip.SetTooptipInfo(msg, fWidth, fHeight);
		}

		public void OpenSelectEvolutionMaterial(int index)
		{
			if (evolMatterData.Count <= index)
				return;
			if (evolMatterData[index].matterRank == -1
				&& evolMatterData[index].matterIndex == -1)
			{
				return;
			}
			List<IItem> draderexList = new List<IItem>();
			Game.User.Inventory inven = this.UserManager.Get<Game.User.Inventory>();
			TeamSetting teams = IManager<LogicManager>.Instance.Get<TeamSetting>();
			var readyTeamArray = teams.GetReadyDraderexList();

			// The slot index is remembered so SelectEvolutionMaterial knows which slot to fill.
			m_selectMaterialIndex = index;

			foreach (var temp in inven.ItemList)
			{
				if (temp.Value.Type != Share.E_Type.DRADEREX)
					continue;

				DraderexItem data = temp.Value as DraderexItem;
				// Candidates must be Draderex, unlocked, allowed by DraderexCheck, and match the
				// slot's grade and unit constraints. They also must not be the Draderex being
				// evolved, must not be in a ready team, and must not already be picked in any
				// slot.
				if (data.LockState == Share.E_DraderexState.LOCK) //잠금 상태는 넣지 않는다.
					continue;

				if (teams.DraderexCheck(eTeamUseType.TS_COMMON, data.ID) == false)
					continue;

				if (evolMatterData[m_selectMaterialIndex].matterRank != -1)
				{
					if ((int)data.Data.EvGrade != evolMatterData[m_selectMaterialIndex].matterRank)
						continue;
				}
				if (evolMatterData[m_selectMaterialIndex].matterIndex != -1)
				{
					if (data.Index() != evolMatterData[m_selectMaterialIndex].matterIndex)
						continue;
				}

				if (data.ID == this.SelectedDraderex.ID)
					continue;

				if (readyTeamArray.ContainsKey(temp.Key.Value))
					continue;

				//진화 재료로 중복으로 선택 허용 하지 않는다.
				if (evolMatterData.Find((EvolutionMatter a) => { return (a.selectedID == data.ID); }) != null)
					continue;
				draderexList.Add(temp.Value);
			}
			m_uiEvolution.SetSelectEvolutionMaterial(draderexList);
		}

		//idlist에서 유닛id를 받아 와서 보여줌.
		public void SelectEvolutionMaterial(long id)
		{
			m_uiEvolution.CloseSelectEvolutionMaterial();
			// An id of -1 means the picker closed without a choice, so the slot is left unchanged.
			// The button is rechecked either way.
			if (id != -1)
			{
				evolMatterData[m_selectMaterialIndex].selectedID = id;
				m_uiEvolution.SetMatterData(evolMatterData);
			}
			CheckEvolutionButton();
		}

		private void UpdateDesc(string draderexName1, string draderexName2 = "")
		{
		}

		private void UpdateNeedMoney(int money)
		{
			m_uiEvolution.SetNeedMoney(money);
		}

		public void BackToDraderexDetail(DraderexItem draderex = null)
		{
			if (draderex == null)
			{
				draderex = this.SelectedDraderex;
			}
			LogicDraderexDetailInformation.PushDraderexDetailInformation(draderex);
		}

		public void CheckEvolutionButton()
		{
			bool bRight = IsRightMaterial();
			m_uiEvolution.EvolutionButton(bRight);
		}

		public void Clear()
		{
			// With the slots emptied, CheckEvolutionButton gets false from IsRightMaterial and
			// disables the button.
			SelectedDraderex = null;
			m_selectMaterialIndex = -1;
			evolMatterData.Clear();
			m_uiEvolution.Clear();
			CheckEvolutionButton();
		}

		// --------------------------------------------------------------------------------
		// Overrides

		public override void OnBegin()
		{
			m_evolution = IManager<UserManager>.Instance.GetEvolution();
			m_information = IManager<UserManager>.Instance.GetInformation();
			m_inventory = IManager<LogicManager>.Instance.Get<Inventory>();
			m_uiEvolution = GetGUIElement<GUIEvolution>(-1, string.Empty);
			m_uiTooltip = GetGUIElement<GUIEvolToolTip>(-1, string.Empty);
			// The tooltip starts hidden so it appears only after a hold.
			HideTooltip();

			//전 단계 DraderexID 보고 현재 진화 가능한 캐릭터 정보 받음.
			SelectDraderex(SelectDraderexID);
		}

		public void HideTooltip()
		{
			m_uiTooltip.HideTooptip();
		}

		public void SetTooptipInfo(int nIndex, int nGrade, float fWidth, int index, float fHeight)
		{
			m_uiTooltip.SetTooptipInfo(nIndex, nGrade, fWidth, index, fHeight);
		}

		public override void OnUpdate()
		{
			if (Pressed)
			{
				m_fPressedTime += Time.deltaTime;
				// After one second of hold, ShowTooltip is called every frame until ResetPressTime
				// runs or Pressed is cleared.
				if (m_fPressedTime >= 1)
				{
					m_uiTooltip.ShowTooltip();
				}
			}
		}

		public override void OnEnd()
		{
			RemoveGUIElement();

			// Leaving this screen shows the detail model again and hides the main lobby unit.
			RenderDraderexDetailUnit render = RenderManager.Get<RenderDraderexDetailUnit>();
			if (null != render)
				render.Show();
			LogicMainLobby mainLobby = IManager<LogicManager>.Instance.Get2<LogicMainLobby>();
			mainLobby.UnitHide();
		}

		public static void PushEvolution(long draderexid)
		{
			LogicEvolution logic = IManager<LogicManager>.Instance.Get2<LogicEvolution>();
			// The id is stored before the push because OnBegin passes it to SelectDraderex.
			logic.SelectDraderexID = draderexid;
			IManager<LogicManager>.Instance.PushGameLogic(logic, true);
		}
	}
}
