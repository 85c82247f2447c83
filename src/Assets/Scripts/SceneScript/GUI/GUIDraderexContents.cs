/*
 * Lobby GUI element whose Show and Hide switch EXT_UIDraderexContents on and off. OnBegin writes
 * fixed captions onto the evolution and team-setting button labels. The per-frame and end hooks do
 * nothing.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUIDraderexContents : GameGUIIElement
    {
        public GameObject EXT_UIDraderexContents;

        public UILabel EXT_EvolutionButtonText;
        public UILabel EXT_TeamSettingButtonText;
        #region AddCode

        public override void Show()
        {
            EXT_UIDraderexContents.SetActive(true);
        }

        public override void Hide()
        {
            EXT_UIDraderexContents.SetActive(false);
        }

        public override void OnBegin()
        {
            EXT_EvolutionButtonText.text = "진화";
            EXT_TeamSettingButtonText.text = "팀 셋팅";
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }
        #endregion
    }
}
