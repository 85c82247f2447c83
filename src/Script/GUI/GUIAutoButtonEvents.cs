/*
 * Button handler that flips the skill auto option by passing the inverse of IsAuto to
 * SetSkillAuto.
 */
using Game.GUI;
using TORROVEL;
using UnityEngine;

namespace Game.Battle
{
	public class GUIAutoButtonEvents : MonoBehaviour
	{
		public void OnAuto()
		{
			LogicPlayOption logicPlayOption = IManager<LogicManager>.Instance.Get<LogicPlayOption>();
			logicPlayOption.SetSkillAuto(!logicPlayOption.IsAuto);
		}
	}
}
