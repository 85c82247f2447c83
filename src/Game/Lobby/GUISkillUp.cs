/*
 * Runs a skill upgrade panel for one unit. Button handlers pass skill-up and reset requests to
 * LogicSkillUp, and the server responses to those requests trigger a redraw. SetUnit works out the
 * remaining skill points and fills the leader skill block and the two unit skill blocks through
 * SetSkillState. SetSkillState finds child widgets by GameObject name. Hide pops the current game
 * logic and then asks LogicMainLobby to hide its unit.
 */
using System;
using UnityEngine;
using Game.Table;
using Game.User;
using Game.SceneUtility;
using Game.GUI;
using Game.Network;
using Share;
using Share.Packet.StoC;
using TORROVEL;
using Object = UnityEngine.Object;
using Manager = Game.Table.Manager;

namespace Game.Lobby
{
	public class GUISkillUp : GameGUIIElement
	{
		public GameObject EXT_LeaderSkillRoot;
		public GameObject EXT_Skill1Root;
		public GameObject EXT_Skill2Root;

		public UILabel EXT_RemainPoint;
		public UIButton EXT_ResetButton;

		/// <summary>
		/// Holds the last unit given to SetUnit. SetUnit(null) redraws this unit, so it must have
		/// been set at least once before that.
		/// </summary>
		DraderexItem m_selectedDraderex;

		public GUISkillUp()
		{
		}

		void Start()
		{
			// Each handler reads back the packet stored under the same path it was registered
			// with.
			this.AddPacketReceiveEvent<DraderexSkillUp>("/Draderex/SkillUp", OnDraderexSkillUp);
			this.AddPacketReceiveEvent<DraderexSkillReset>("/Draderex/SkillReset", OnDraderexSkillReset);
		}

		public override void OnBegin()
		{ 
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}

		public override void Hide()
		{
			base.Hide();

			LogicManager logicManager = IManager<LogicManager>.Instance;
			logicManager.PopGameLogic();
			
			LogicMainLobby logic = logicManager.Get2<LogicMainLobby>();
			logic.UnitHide();
		}

		public void OnDraderexSkillUp()
		{
			DraderexSkillUp receivePacket = Http.Instance.GetReceivePakcet<DraderexSkillUp>("/Draderex/SkillUp");
			// A missing packet or any error code other than SUCCEEDED leaves the panel unchanged.
			if(receivePacket == null || receivePacket.ErrorCode != E_ErrorCode.SUCCEEDED)
			{
				return;
			}

			OnRefresh();
		}

		public void OnDraderexSkillReset()
		{
			DraderexSkillReset receivePacket = Http.Instance.GetReceivePakcet<DraderexSkillReset>("/Draderex/SkillReset");
			if(receivePacket == null || receivePacket.ErrorCode != E_ErrorCode.SUCCEEDED)
			{
				return;
			}

			OnRefresh();
			// The confirmation message appears only after a successful reset, and after the
			// redraw.
			MessageBox.ShowConfirm(GameText.GetText(30000034), NGUIText.Alignment.Automatic);
		}

		public void OnRefresh()
		{
			// Redraws from the unit that LogicSkillUp holds, not from m_selectedDraderex.
			LogicSkillUp logic = IManager<LogicManager>.Instance.Get2<LogicSkillUp>();
			SetUnit(logic.m_selectedDraderex);
		}
		
		public void OnSkillReset()
		{
			LogicSkillUp logic = IManager<LogicManager>.Instance.Get2<LogicSkillUp>();
			logic.SkillReset();
		}

		public void OnSkillUp(GameObject clickObject)
		{
			LogicSkillUp logic = IManager<LogicManager>.Instance.Get2<LogicSkillUp>();
			// Type 0 is the leader skill and 1 and 2 are the unit skills. A click from any other
			// object falls back to 0.
			int type = 0;
			if(clickObject == EXT_LeaderSkillRoot)
			{
				type = 0;
			}

			if(clickObject == EXT_Skill1Root)
			{
				type = 1;
			}

			if(clickObject == EXT_Skill2Root)
			{
				type = 2;
			}

			logic.SkillUp(type);
		}

		public void SetUnit(DraderexItem draderexItem = null)
		{
			if(draderexItem != null)
			{
				m_selectedDraderex = draderexItem;
			}

			int maxPoint = 0;
			// Points spent is the sum of the three skill levels. The remaining points are PowerUp
			// times GameInt.GetInt(66), truncated to an int, minus the points spent. For example,
			// PowerUp 3, a value of 2 and levels 1, 2, 0 give 6 - 3 = 3.
			int usePoint = m_selectedDraderex.LeaderSkillLevel + m_selectedDraderex.Skill1Level + m_selectedDraderex.Skill2Level;
			maxPoint = (int)(m_selectedDraderex.PowerUp * GameInt.GetInt(66));// 디지몬 올림 횟수 * 디지몬 올림 회수 당 스킬 포인트
			maxPoint -= usePoint;

			LeaderSkill leaderSkill = Manager.Get<LeaderSkill>(m_selectedDraderex.LeaderSkillID, 0);
			SetSkillState(EXT_LeaderSkillRoot, GameText.GetText(leaderSkill.NameStringIndex), leaderSkill.LeaderSkillIconPath, m_selectedDraderex.LeaderSkillLevel, maxPoint);

			UnitSkill skill1 = Manager.Get<UnitSkill>(m_selectedDraderex.Skill1ID, 0);
			// A unit skill block is redrawn only when the table lookup finds the skill. Otherwise
			// it keeps whatever it showed before.
			if(skill1 != null)
			{
				SetSkillState(EXT_Skill1Root, GameText.GetText(skill1.NameStringIndex), skill1.SkillIcon, m_selectedDraderex.Skill1Level, maxPoint);
			}

			UnitSkill skill2 = Manager.Get<UnitSkill>(m_selectedDraderex.Skill2ID, 0);
			if(skill2 != null)
			{
				SetSkillState(EXT_Skill2Root, GameText.GetText(skill2.NameStringIndex), skill2.SkillIcon, m_selectedDraderex.Skill2Level, maxPoint);
			}

			EXT_RemainPoint.text = maxPoint.ToString();
			// Reset is enabled only when at least one point has been spent.
			EXT_ResetButton.isEnabled = usePoint > 0;
		}

		void SetSkillState(GameObject skillRoot, string skillName, string skillIcon, int skillLevel, int remainPoint)
		{
			string blueStar;
			if(skillLevel == 5)
			{
				blueStar = "UI_SkillLevelGage_BarContent"; 
			}
			else
			{
				blueStar = "UI_SkillLevelGage_BarContent";
			}

			// 레벨 슬라이더
			UISprite[] starSprites = skillRoot.GetComponentsInChildren<UISprite>();
			// Stars named "1" to "5" get the filled sprite up to skillLevel and an empty sprite
			// name above it. For example, level 3 fills 1, 2 and 3 and blanks 4 and 5. Sprites
			// with other names are left alone.
			foreach(UISprite starSprite in starSprites)
			{
				switch(starSprite.gameObject.name)
				{
				case "1": 
				case "2": 
				case "3": 
				case "4": 
				case "5":
					{
						int starIndex = int.Parse(starSprite.gameObject.name);
						starSprite.spriteName = (starIndex <= skillLevel) ? blueStar : string.Empty;
						break;
					}
				}
			}

			UILabel[] labels = skillRoot.GetComponentsInChildren<UILabel>();
			foreach(UILabel label in labels)
			{
				switch(label.gameObject.name)
				{
				case "SkillName":
					{
						label.text = skillName;
						break;
					}
				case "SkillLevel":
					{
						// Below level 5 the label uses text 708 formatted with the level. At 5 or
						// above it uses text 709.
						label.text = (skillLevel < 5) ? GameText.GetText(708, skillLevel) : GameText.GetText(709);
						break;
					}
				}
			}

			UI2DSprite[] skillIconList = skillRoot.GetComponentsInChildren<UI2DSprite>();
			foreach(UI2DSprite icon in skillIconList)
			{
				if(icon.gameObject.name == "SkillIcon")
				{
					icon.sprite2D = IconResource.CreateIconSprite(skillIcon);
				}
			}

			UIButton[] upButtons = skillRoot.GetComponentsInChildren<UIButton>();
			foreach(UIButton upButton in upButtons)
			{
				if(upButton.gameObject.name == "SkillButton")
				{
					// Upgrading is allowed only below level 5 and only with at least one point
					// remaining.
					upButton.isEnabled = (skillLevel < 5 && remainPoint > 0);
				}
			}
		}
	}
}
