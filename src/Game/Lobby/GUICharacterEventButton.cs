/*
 * Shows or hides the action buttons of a character slot. Each SetActive…Button method passes its
 * flag straight to one GameObject assigned in the Inspector, with no null check, so the matching
 * field must be set before that method is called.
 */
using UnityEngine;
using Game;
using Share;


namespace Game.Lobby
{
    public class GUICharacterEventButton : MonoBehaviour
    {
        public GameObject EXT_LeaderMark = null;
        public GameObject EXT_LeaderSelectButton = null;
        public GameObject EXT_PositionSelectButton = null;
        public GameObject EXT_PositionChangeButton = null;
        public GameObject EXT_PositionSwapButton = null;
        public GameObject EXT_RemoveButton = null;

        public void SetActiveLeaderMark(bool isActive)
        {
        }

        public void SetActiveLeaderSelectButton(bool isActive)
        {
            EXT_LeaderSelectButton.SetActive(isActive);
        }


        public void SetActivePositionSelectButton(bool isActive)
        {
            EXT_PositionSelectButton.SetActive(isActive);
        }

        public void SetActivePositionChangeButton(bool isActive)
        {
            EXT_PositionChangeButton.SetActive(isActive);
        }

        public void SetActivePositionSwapButton(bool isActive)
        {
            EXT_PositionSwapButton.SetActive(isActive);
        }
        public void SetActiveRemoveButton(bool isActive)
        {
            EXT_RemoveButton.SetActive(isActive);
        }
    }
}
