/*
 * Starts a trial stage. The button's IntIndex is a Stage table key, and that key plus the row's
 * Index go to the starter.
 */
using UnityEngine;
using Game.GUI;

namespace Game.Lobby 
{
	public class GUITrialEvents : MonoBehaviour
	{
		public void OnClickStart()
		{
			IntIndex trial = UIButton.current.GetComponent<IntIndex>();
			Table.Stage stageTable = Table.Manager.Get<Table.Stage>(trial.Index);
			LogicStageStarter.PushStageStarter(E_StageType.TRIAL, trial.Index, stageTable.Index);
		}
	}

}
