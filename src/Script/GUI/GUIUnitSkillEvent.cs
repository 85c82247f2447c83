/*
 * Handles a unit skill button as press, release and click. Press resets the press timer, marks the
 * container pressed and shows the tooltip for the button's actor offset and skill index. Release
 * clears the pressed flag and hides the tooltip. Click does nothing in PvP. It treats a press
 * lasting 1.5 seconds or more as a tooltip hold rather than a cast, and otherwise executes the
 * skill.
 */
using Game.GUI;
using Game.Relation;
using TORROVEL;
using UnityEngine;

namespace Game.Battle
{
	public class GUIUnitSkillEvent : MonoBehaviour
	{
		public GUIUnitSkillEvent()
		{
		}

		public void OnClickSkill()
		{
			if (IManager<Game.Relation.Manager>.Instance.IsPvPMode)
			{
				return;
			}
			UnitSkillContainer unitSkillContainer = IManager<LogicManager>.Instance.Get<UnitSkillContainer>();
			// A hold of 2.0 s only resets the timer and casts nothing; a tap of 0.3 s resets it
			// and calls Excute.
			if (unitSkillContainer.GetPressTime() >= 1.5f)
			{
				unitSkillContainer.ResetPressTime();
				return;
			}
			// The timer is reset on both paths so the next press measures from zero.
			unitSkillContainer.ResetPressTime();
			GameObject gameObject = base.gameObject;
			GUIUnitSkillButton component = gameObject.GetComponent<GUIUnitSkillButton>();
			unitSkillContainer.Excute(component.ActorOffset, component.SkillIndex);
		}

		public void OnPressSkill()
		{
			UnitSkillContainer unitSkillContainer = IManager<LogicManager>.Instance.Get<UnitSkillContainer>();
			unitSkillContainer.ResetPressTime();
			GameObject gameObject = base.gameObject;
			GUIUnitSkillButton component = gameObject.GetComponent<GUIUnitSkillButton>();
			// IsPress is set along with the tooltip and cleared in OnReleaseSkill, so the
			// container knows the button is held.
			unitSkillContainer.IsPress = true;
			unitSkillContainer.SetTooltipInfo(component.ActorOffset, component.SkillIndex);
		}

		public void OnReleaseSkill()
		{
			UnitSkillContainer unitSkillContainer = IManager<LogicManager>.Instance.Get<UnitSkillContainer>();
			unitSkillContainer.IsPress = false;
			unitSkillContainer.HideTooltip();
		}
	}
}
