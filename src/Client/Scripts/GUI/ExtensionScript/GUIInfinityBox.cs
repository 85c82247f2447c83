/*
 * Drives one floor tile of the infinity tower view. SetDugeonInfo looks up a stage row, picks an
 * open or closed material by the row's panel type, writes the floor label and stores the stage id
 * on an IntIndex component. ClickInfitiyEnter later reads that id back to start the stage, so
 * SetDugeonInfo must run before a click does anything. A tile whose stage row is missing or whose
 * panel type has no image is deactivated instead.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUIInfinityBox : MonoBehaviour
    {
        public UITexture EXT_OepnSprite;
        public UITexture EXT_CloseSprite;

        public UILabel EXT_TitleLabel;
        public GameObject EXT_BgEff;

        /// <summary>
        /// Set by the last SetDugeonInfo call; while it is true the tile ignores clicks.
        /// </summary>
        private bool m_bOpen = false;

        public void ClickInfitiyEnter()
        {
            Game.GUI.IntIndex Index = GetComponent<Game.GUI.IntIndex>();
            if (null == Index)
                return;

            // Tiles set with bOpen true start nothing; GUIInfinityMain passes true for floors
            // behind the focused one, and for the last floor once it is the focus.
            if (m_bOpen)
                return;

            // The stored stage id is passed as both index arguments, then the lobby header
            // switches to the infinity icon showing the current point total.
            LogicStageStarter.PushStageStarter(E_StageType.INFINITYTOWER, Index.Index, Index.Index);

            LogicMainLobby pLogicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            Game.User.Information pUserInfo = IManager<UserManager>.Instance.Get<Game.User.Information>();

            pLogicMainLobby.SetIconState((int)GUIInformation.E_IconState.ICONSTATE_INFINITY, pUserInfo.InfinityPoint, 0);
        }
        public void SetDugeonInfo(int DungeonIndex, bool bOpen, int floor)
        {
            var DunTable = Game.Table.Manager.Get<Game.Table.Stage>(DungeonIndex);
            if (null == DunTable)
            {
                gameObject.SetActive(false);
                return;
            }

            // Only panel types 4, 5 and 6 map to an image; any other value leaves imgpath empty,
            // and the tile is hidden below.
            string imgpath = string.Empty;
            switch (DunTable.StagePanelType)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    imgpath = bOpen ? "Data/GUI/Icon/Common/infinity_stage_wood_open.mat" : "Data/GUI/Icon/Common/infinity_stage_wood_close.mat";
                    break;
                case 5:
                    imgpath = bOpen ? "Data/GUI/Icon/Common/infinity_stage_silver_open.mat" : "Data/GUI/Icon/Common/infinity_stage_silver_close.mat";
                    break;
                case 6:
                    imgpath = bOpen ? "Data/GUI/Icon/Common/infinity_stage_gold_open.mat" : "Data/GUI/Icon/Common/infinity_stage_gold_close.mat";
                    break;
                default:
                    break;
            }

            if (0 == imgpath.Length)
            {
                gameObject.SetActive(false);
                return;
            }

            // Both sprites are hidden first so that exactly one is visible after the branch, even
            // when a tile is reused with the other open state.
            EXT_OepnSprite.gameObject.SetActive(false);
            EXT_CloseSprite.gameObject.SetActive(false);

            EXT_TitleLabel.text = string.Format("{0}F", floor);
            m_bOpen = bOpen;
            if (bOpen)
            {
                EXT_OepnSprite.mainTexture = null;
                EXT_OepnSprite.material = Game.SceneUtility.IconResource.CreateIconMaterial(imgpath);
                EXT_OepnSprite.gameObject.SetActive(true);
            }
            else
            {
                EXT_CloseSprite.mainTexture = null;
                EXT_CloseSprite.material = Game.SceneUtility.IconResource.CreateIconMaterial(imgpath);
                EXT_CloseSprite.gameObject.SetActive(true);
            }

            // The IntIndex is created on demand so that ClickInfitiyEnter finds the stage id once
            // the tile has been set up.
            Game.GUI.IntIndex Index = GetComponent<Game.GUI.IntIndex>();
            if (null == Index)
            {
                Index = gameObject.AddComponent<Game.GUI.IntIndex>();
            }

            Index.Index = DungeonIndex;

            if (EXT_BgEff)
            {
                EXT_BgEff.gameObject.SetActive(true);
            }

            gameObject.SetActive(true);
        }
    }
}
