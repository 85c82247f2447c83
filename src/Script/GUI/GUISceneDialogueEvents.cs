/*
 * Dialogue click handler. Each click calls ChangeTypewriterEffectState once on the SceneDialogue
 * logic.
 */
using Game.GUI;
using Game.Relation;
using Game.Table;
using TORROVEL;
using UnityEngine;

namespace Game.Battle
{
	public class GUISceneDialogueEvents : MonoBehaviour
	{
		public GUISceneDialogueEvents()
		{
		}

		public void OnClickDialogue()
		{
			SceneDialogue sceneDialogue = IManager<LogicManager>.Instance.Get<SceneDialogue>();
			sceneDialogue.ChangeTypewriterEffectState();
		}
	}
}
