/*
 * Popup logic for raising or resetting a unit's skills, where index 0 is the leader skill and 1
 * and 2 are the two active skills. OnBegin fetches the GUI that SetUnit writes to, so SetUnit must
 * come after it. SkillUp and SkillReset only show OK/Cancel boxes and send their packets when OK
 * is pressed. SetSkillUp and SetSkillReset change the levels on the local unit item, and
 * SetSkillUp also shows a message naming the old and new skill.
 */
using UnityEngine;
using Game.GUI;

namespace Game.Lobby
{
	public class LogicSkillUp : GameLogicIElement
	{
		public Game.User.DraderexItem m_selectedDraderex;

		GUISkillUp m_skillUpGUI;

		public LogicSkillUp()
		{
			IsPopup = true;
			MyLogicState = LogicState.SkillUp;
		}

		public override void OnBegin()
		{
			m_skillUpGUI = GetGUIElement<GUISkillUp>();
		}

		public override void OnEnd()
		{
			RemoveGUIElement();
		}

		public void SetUnit(Game.User.DraderexItem draderexItem)
		{
			m_selectedDraderex = draderexItem;

			m_skillUpGUI.SetUnit(draderexItem);
		}

		public void SkillUp(int skillIndex)
		{
			// The lambda reads the selected unit's ID when OK is pressed, so a unit selected
			// before then is the one sent.
			System.Action okAction = () =>
			{
				TORROVEL.SingleMonoBehaviour<Network.Http>.Instance.Send(new Share.Packet.CtoS.DraderexSkillUp((int)m_selectedDraderex.ID, skillIndex));
			};

			string curDesc = string.Empty;
			string nextDesc = string.Empty;

			switch (skillIndex)
			{
				case 0:
					{
						var currentPassiveSkill = m_selectedDraderex.LeaderSkill;
						// The next level's data is looked up by skill ID and current level plus
						// one.
						var nextPassiveSkill = Game.Table.Manager.Get<Game.Table.LeaderSkill>(m_selectedDraderex.LeaderSkillID, m_selectedDraderex.LeaderSkillLevel + 1);

						curDesc = Game.User.DraderexItem.GetPassiveSkillString(currentPassiveSkill);
						nextDesc = Game.User.DraderexItem.GetPassiveSkillString(nextPassiveSkill);
					}
				break;

				case 1:
					{
						var currentSkill = m_selectedDraderex.Skill1;
						var nextSkill = Game.Table.Manager.Get<Game.Table.UnitSkill>(m_selectedDraderex.Skill1ID, m_selectedDraderex.Skill1Level + 1);

						// The active skill descriptions are formatted with their damage rate; any
						// index outside 0 to 2 leaves both strings empty, but the box is still
						// shown.
						curDesc = GameText.GetText(currentSkill.DescStringIndex, currentSkill.damage_rate);
						nextDesc = GameText.GetText(nextSkill.DescStringIndex, nextSkill.damage_rate);
					}
				break;

				case 2:
					{
						var currentSkill = m_selectedDraderex.Skill2;
						var nextSkill = Game.Table.Manager.Get<Game.Table.UnitSkill>(m_selectedDraderex.Skill2ID, m_selectedDraderex.Skill2Level + 1);

						curDesc = GameText.GetText(currentSkill.DescStringIndex, currentSkill.damage_rate);
						nextDesc = GameText.GetText(nextSkill.DescStringIndex, nextSkill.damage_rate);
					}
				break;
			}
			MessageBox.ShowOKCancel(GameText.GetText(711, curDesc, nextDesc), okAction, null, 70030, 70031);
		}

		public void SkillReset()
		{
			System.Action okAction = () =>
			{
				TORROVEL.SingleMonoBehaviour<Network.Http>.Instance.Send(new Share.Packet.CtoS.DraderexSkillReset((int)m_selectedDraderex.ID));
			};

			// Text 713 is formatted with game value 65.
			MessageBox.ShowOKCancel(GameText.GetText(713, GameInt.GetInt(65)), okAction, null, 70030, 70031);
		}

		public void SetSkillUp(int skillIndex, int skillLevel)
		{
			string curSkillName = string.Empty;
			string nextSkillName = string.Empty;

			switch (skillIndex)
			{
				case 0: 
					{
						// The skill is read before the level is assigned and read again after it,
						// and the message compares those two reads.
						var currentPassiveSkill = m_selectedDraderex.LeaderSkill;

						m_selectedDraderex.LeaderSkillLevel = skillLevel;

						var nextPassiveSkill = m_selectedDraderex.LeaderSkill;

						curSkillName = GameText.GetText(currentPassiveSkill.NameStringIndex);
						nextSkillName = GameText.GetText(nextPassiveSkill.NameStringIndex);
					}
				break;
				case 1:
					{
						var currentSkill = m_selectedDraderex.Skill1;

						m_selectedDraderex.Skill1Level = skillLevel;

						var nextSkill = m_selectedDraderex.Skill1;

						curSkillName = GameText.GetText(currentSkill.NameStringIndex);
						nextSkillName = GameText.GetText(nextSkill.NameStringIndex);
					}
				break;
				case 2: 
					{
						var currentSkill = m_selectedDraderex.Skill2;

						m_selectedDraderex.Skill2Level = skillLevel;

						var nextSkill = m_selectedDraderex.Skill2;

						curSkillName = GameText.GetText(currentSkill.NameStringIndex);
						nextSkillName = GameText.GetText(nextSkill.NameStringIndex);
					}
				break;
			}

			MessageBox.ShowConfirm(GameText.GetText(712, curSkillName, nextSkillName));
		}

		public void SetSkillReset()
		{
			// Only the local copy is reset; no packet is sent here.
			m_selectedDraderex.LeaderSkillLevel = 0;
			m_selectedDraderex.Skill1Level = 0;
			m_selectedDraderex.Skill2Level = 0;
		}
	}
}
