/*
 * Stage result panel showing money, experience, level-up rank and level-up effects, with retry,
 * next and lobby buttons. Show makes the root visible and picks the button group for the stage
 * type. ShowFailed hides the main reward and shows the failure buttons. In the infinity tower,
 * success shows the next button and failure shows the retry button. Labels and bars are filled by
 * separate setters. Level-up effects are played through the render manager's RenderStageState, at
 * the local positions of marker objects on this panel.
 */
using UnityEngine;
using Game.SceneUtility;
using Share;
using Game.Relation;
using Share.Table;
using Game.Table;

namespace Game.Battle
{
    /// <summary>
    /// 보상 레이블 표시 트랜스폼.
    /// </summary>
    public class GUIGameReward : GameGUIIElement
    {
        /// <summary>
        /// 돈 표시 레이블.
        /// </summary>
        public UILabel EXT_GetMoney;

        /// <summary>
        /// 돈 보너스 표시
        /// </summary>
        public UILabel EXT_GetMoneyPlus;

        /// <summary>
        /// 경험치 표시 레이블.
        /// </summary>
        public UILabel EXT_GetEXP;

        /// <summary>
        /// 조코치 레벨 게이지 바.
        /// </summary>
        public UIProgressBar EXT_EXPProgress;

        public UIProgressBar EXT_EXPProgressUp;

        /// <summary>
        /// 레벨업한 조코치 레벨 표시 레이블.
        /// </summary>
        public UILabel EXT_LevelUpRank;
        
        /// <summary>
        /// 조코치 보상 경험치 활성화/비활성화 물체.
        /// </summary>
        public GameObject EXT_DraderexEXP;

        /// <summary>
        /// 조코치 보상 경험치 활성화/비활성화 물체.
        /// </summary>
        public GameObject EXT_PlayerEXP;

        /// <summary>
        /// 아이템 보상 활성화/비활성화 물체.
        /// </summary>
        public GameObject EXT_Reward;

        public GameObject EXT_NextButtonObject;
        
        public GameObject EXT_InfinityMenuButtonObject;

        public GameObject EXT_MainRewardObject;

        /// <summary>
        /// 퀘스트 정보 몬스터 아이콘.
        /// </summary>
        public GameObject[] EXT_MonsterList;

        /// <summary>
        /// 아이템 슬롯들.
        /// </summary>
        public GUIResultIcon[] EXT_RewardItem;

        /// <summary>
        /// 다시하기 버튼.
        /// </summary>
        public UIButton EXT_RetryButton;

        /// <summary>
        /// 다음 단계 버튼.
        /// </summary>
        public UIButton EXT_NextButton;

        /// <summary>
        /// 로비화면 버튼.
        /// </summary>
        public UIButton EXT_LobbyButton;

        public GameObject EXT_LevelAniRoot;

        public UIButton EXT_InfityNextButton;

        public UIButton EXT_InfityRetryBtton;

        public BoxCollider EXT_NoneClick;

        public GameObject EXT_Root;

        public GameObject EXT_LevelUpPositionUser;
        public GameObject[] EXT_LevelUpPosition;

        /// <summary>
        /// 이벤트로 오른 경험치
        /// </summary>
        public UILabel EXT_EventUpEXP;

        /// <summary>
        /// 이벤트로 오른 디지몬 경험치
        /// </summary>
        public UILabel EXT_EventUpMonsterEXP;

        /// <summary>
        /// 수치가 변경되었는지여부
        /// </summary>
        private bool m_isLevelUp = false;

        public override void Show()
        {
            EXT_Root.gameObject.SetActive(true);
            this.gameObject.transform.localPosition = Vector3.zero;

            // Both button groups are hidden first, so only the group matching the stage type ends
            // up active.
            if (EXT_NextButtonObject)
                EXT_NextButtonObject.gameObject.SetActive(false);
            if (EXT_InfinityMenuButtonObject)
                EXT_InfinityMenuButtonObject.gameObject.SetActive(false);

            if (IManager<Relation.Manager>.Instance.StageType == E_StageType.INFINITYTOWER)
            {
                EXT_InfinityMenuButtonObject.gameObject.SetActive(true);
                EXT_InfityRetryBtton.gameObject.gameObject.SetActive(false);
                EXT_InfityNextButton.gameObject.gameObject.SetActive(true);
            }
            else
                EXT_NextButtonObject.gameObject.SetActive(true);

            // base.Show runs only after the buttons are arranged.
            base.Show();
        }

        public void ShowFailed()
        {
            // This neither activates the root nor calls base.Show itself; it only switches the
            // reward and button objects.
            EXT_MainRewardObject.SetActive(false);
            if (IManager<Relation.Manager>.Instance.StageType == E_StageType.INFINITYTOWER)
            {
                EXT_InfinityMenuButtonObject.gameObject.SetActive(true);
                EXT_InfityRetryBtton.gameObject.gameObject.SetActive(true);
                EXT_InfityNextButton.gameObject.gameObject.SetActive(false);
            }
            else
                EXT_NextButtonObject.SetActive(true);
        }

        public void LevelUpEffect()
        {
            RenderStageState state = IManager<GameRenderManager>.Instance.Get<RenderStageState>();
            // The effect is placed at the local position of the user marker object.
            state.PlayLevelUpSingle(EXT_LevelUpPositionUser.transform.localPosition);
        }

        public void LevelUpEffectMonster(int monster)
        {
            RenderStageState state = IManager<GameRenderManager>.Instance.Get<RenderStageState>();
            // monster indexes EXT_LevelUpPosition and is also passed on as the effect's index, so
            // it must be within the marker array.
            state.PlayLevelUp(monster, EXT_LevelUpPosition[monster].transform.localPosition);
        }

        /// <summary>
        /// Hides only the root and the EXT_NoneClick object; the base Hide is not called.
        /// </summary>
        public override void Hide()
        {
            EXT_Root.gameObject.SetActive(false);
            EXT_NoneClick.gameObject.SetActive(false);
        }

        public override void OnBegin()
        {
            // Starts hidden with the root centred.
            Hide();
            EXT_Root.transform.localPosition = Vector3.zero;
        }

        public override void OnUpdate() {}

        public override void OnEnd()
        {

        }

        public void SetNoneClickBox(bool isShow)
        {
            // Activates or deactivates the EXT_NoneClick object; Hide always deactivates it.
            EXT_NoneClick.gameObject.SetActive(isShow);
        }

        public void SetButtonEnable(bool isNext)
        {
            // Retry and lobby are always enabled; only next depends on the argument.
            SetRetryButtonEnable(true);
            SetLobbyButtonEnable(true);
            SetNextButtonEnable(isNext);
        }

        public void SetRetryButtonEnable(bool isEnable)
        {
            EXT_RetryButton.isEnabled = isEnable;
        }

        public void SetLobbyButtonEnable(bool isEnable)
        {
            EXT_LobbyButton.isEnabled = isEnable;
        }

        public void SetNextButtonEnable(bool isEnable)
        {
            EXT_NextButton.isEnabled = isEnable;
        }

        public void SetUserName(string userName)
        {
        }

        public void SetMoney(int money)
        {
            EXT_GetMoney.text = money.ToString();
        }

        public void SetMoneyPlus(int money)
        {
            // SetMoneyPlus and SetMoneyPercent write the same label, so whichever runs last
            // decides its text; a zero value clears it.
            if (money == 0)
            {
                EXT_GetMoneyPlus.text = string.Empty;
            }
            else
            {
                EXT_GetMoneyPlus.text = GameText.GetText(407, money.ToString());
            }
        }

        public void SetMoneyPercent(int percent)
        {
            if (percent == 0)
            {
                EXT_GetMoneyPlus.text = string.Empty;
            }
            else
            {
                EXT_GetMoneyPlus.text = GameText.GetText(406, percent.ToString());
            }
        }

        public void SetRank(int rank, int levelupRank)
        {
            // The flag is raised only when the rank rose, and nothing in this class lowers it; the
            // label shows the new rank either way.
            if (rank < levelupRank)
            {
                m_isLevelUp = true;
            }

            EXT_LevelUpRank.text = levelupRank.ToString();
        }

        public void SetEXP(int exp, int limitExp, int getExp)
        {
            // The bar fills by the ratio of current to limit experience, so 30 of 120 gives 0.25.
            // The division is in float, so a limit of zero gives infinity or NaN instead of an
            // exception.
            EXT_EXPProgress.value = (float)exp / (float)limitExp;
            EXT_GetEXP.text = getExp.ToString();
        }

        public void SetRewardItem(Share.E_Type rewardType, int rewardValue)
        {
        }
    }
}
