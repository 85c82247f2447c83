/*
 * Tutorial button handlers. Only dialogue skipping does work, forwarding to the
 * GUITutorialStepDialogue element's SkipDialogue. The static skill-slot handler and the
 * game-tutorial skip handler are empty.
 */
using Game.GUI;
using Game.Tutorial;
using TORROVEL;
using UnityEngine;

namespace Game.Battle
{
    public class GUITutorialEvents : MonoBehaviour
    {
		public GUITutorialEvents()
        {
        }

        public static void OnSkillSlotClick()
        {
        }

        public void OnClickSkipDialogue()
        {
            GUITutorialStepDialogue stepDialogue = IManager<GUIManager>.Instance.GetGUIElement<GUITutorialStepDialogue>();
            stepDialogue.SkipDialogue();
        }

        public void OnClickSkipGameTutorial()
        {
        }
    }
}
