/*
 * In-battle HUD showing the wave counter, speech bubble, skill name, double-speed indicator and
 * turn labels. A PvP-only block adds nicknames, a countdown label and two animated health bars.
 * SetGameMode picks which HUD root is visible and records the mode. The health bar coroutines do
 * nothing unless that mode is PVP, so the mode has to be set before health values are pushed. When
 * the mode is PVP, each health setter animates its bar over one second from its last target to the
 * new one.
 */
using System.Collections;
using Game.User;
using Game.SceneUtility;
using Share.Table;
using Game.Table;
using Player = Game.Sound.Player;
// using Game.Item;  (no such namespace: one of that name would hide the Game.Table.Item class in every Game.* file)
using Game.GUI;
using UnityEngine;

namespace Game.Battle
{
    /// <summary>
    /// 그림 집중 모드 표시 트랜스폼.
    /// </summary>
    public class GUIGamePanel : GameGUIIElement
    {
        /// <summary>
        /// 스테이지 진행 순서.
        /// </summary>
        public UILabel EXT_WaveNow;
        /// <summary>
        /// 스테이지 순서.
        /// </summary>
        public UILabel EXT_WaveMax;
        /// <summary>
        /// 말풍선.
        /// </summary>
        public GameObject EXT_SpeechBubble;
        /// <summary>
        /// 스킬 이름.
        /// </summary>
        public UILabel EXT_SkillName;
        
        public UISprite EXT_2XOn;
        public UISprite EXT_2XOff;

        public GameObject EXT_Pause;
        public GameObject EXT_Auto;
        public GameObject EXT_2XRoot;
        
        /// <summary>
        /// 스테이지 전용 HUD 장비 Root
        /// </summary>
        public GameObject EXT_StageModeHUD;
        /// <summary>
        /// PVP 전용 HUD 장비 Root
        /// </summary>
        public GameObject EXT_PVPModeHUD;

        /// <summary>
        /// PVP 전용. 나의 헬스 바
        /// </summary>
        public UIProgressBar EXT_PVPMyHPBar;
        /// <summary>
        /// PVP 전용 적의 헬스바
        /// </summary>
        public UIProgressBar EXT_PVPEnemyHPBar;
        /// <summary>
        /// PVP 전용 타임 리밋 라벨
        /// </summary>
        public UILabel EXT_PVPTImeLimitLabel;
        /// <summary>
        /// 나의 닉네임
        /// </summary>
        public UILabel EXT_MyNick;
        /// <summary>
        /// 적의 닉네임
        /// </summary>
        public UILabel EXT_EnemyNick;
        /// <summary>
        /// 턴
        /// </summary>
        public UILabel[] EXT_TurnText;

        /// <summary>
        /// Drop from the previous target to the new one; positive when health falls.
        /// </summary>
        private float mDecreasePVP_MyBarValue = 0;
        private float mDecreasePVP_EnemyBarValue = 0;

        /// <summary>
        /// Last value each bar was asked to reach; both start full at 1.
        /// </summary>
        private float mTargetPVP_MyBarValue = 1f;
        private float mTargetPVP_EnemyBarValue = 1f;

        /// <summary>
        /// Set only by SetGameMode; the bar animations check it before running.
        /// </summary>
        private Share.Const_GameMode.E_GameMode mCurMode;

        public override void OnBegin()
        {
            // Begins with the bubble hidden, the normal-speed sprite shown, and the countdown set
            // to the full PvP time limit.
            HideSpeechBubble();
            
            // 2배속 끔.
            UpdateSpeed(false);

            // 배틀 타임 출력 리셋
            int minute = (int)(PVPMode.BattleTimeLimit / 60f);
            int second = (int)(PVPMode.BattleTimeLimit % 60f);
            UpdateBattleTimeLimit(minute, second);

            Game.User.Information info = IManager<UserManager>.Instance.GetInformation();

            // In this tutorial step the pause button is disabled, and nothing in this class
            // enables it again.
            if(info.TutorialStep == Share.Const_Tutorial.TUTORIAL_STEP.TUTORIAL_DRADEREX_SET_TEAM)
            {
                UIButton pauseButton = EXT_Pause.GetComponent<UIButton>();
                pauseButton.isEnabled = false;
            }

        }
        
        public override void OnUpdate() {}

        public void SetPVP_TopBarMyValue(float TargetValue)
        {
            // The drop is measured from the previous target, not from the value currently shown. A
            // call during a running animation therefore restarts it from that old target.
            mDecreasePVP_MyBarValue = mTargetPVP_MyBarValue - TargetValue;
            mTargetPVP_MyBarValue = TargetValue;
            // Restarting by name stops any run still in progress, so only one animation drives
            // this bar at a time.
            StopCoroutine("StartTopBarMyValue");
            StartCoroutine("StartTopBarMyValue");
        }

        IEnumerator StartTopBarMyValue()
        {
            if (mCurMode != Share.Const_GameMode.E_GameMode.PVP)
                yield break;

            float delay = 1.0f;
            float timevalue = 0;
            while (true)
            {
                timevalue += Time.deltaTime;
                if (timevalue > delay)
                    break;

                float pregressvalue = 0;
                // The bar moves linearly over one second: from 1.0 to 0.6 the drop is 0.4, and
                // halfway through the bar shows 0.6 + 0.4 - 0.2 = 0.8.
                pregressvalue = mDecreasePVP_MyBarValue * (timevalue / delay);
                EXT_PVPMyHPBar.value = mTargetPVP_MyBarValue + mDecreasePVP_MyBarValue - pregressvalue;
                yield return null;
            }
            // The loop exits once the elapsed time passes one second, before writing that frame,
            // so this line sets the exact target.
            EXT_PVPMyHPBar.value = mTargetPVP_MyBarValue;
            yield break;
        }

#region Set PVP ebemy health bar
        public void SetPVP_TopBarEnemyValue(float TargetValue)
        {
            // Same scheme as the player's bar, applied to the enemy bar and its own target.
            mDecreasePVP_EnemyBarValue = mTargetPVP_EnemyBarValue - TargetValue;
            mTargetPVP_EnemyBarValue = TargetValue;
            StopCoroutine("StartTopBarEnemyValue");
            StartCoroutine("StartTopBarEnemyValue");
        }
        IEnumerator StartTopBarEnemyValue()
        {
            if (mCurMode != Share.Const_GameMode.E_GameMode.PVP)
                yield break;

            float delay = 1.0f;
            float timevalue = 0;
            while (true)
            {
                timevalue += Time.deltaTime;
                if (timevalue > delay)
                    break;

                float pregressvalue = 0;
                pregressvalue = mDecreasePVP_EnemyBarValue * (timevalue / delay);
                EXT_PVPEnemyHPBar.value = mTargetPVP_EnemyBarValue + mDecreasePVP_EnemyBarValue - pregressvalue;
                yield return null;
            }
            EXT_PVPEnemyHPBar.value = mTargetPVP_EnemyBarValue;
            yield break;
        }
        #endregion

        public void UpdateTurn()
        {
            GameFlow gameFlow = IManager<LogicManager>.Instance.Get<GameFlow>();

            // Turns are shown one-based with at least two digits: TurnNow 0 gives "01" and 11
            // gives "12"; every turn label gets the same text.
            string text = (gameFlow.TurnNow + 1).ToString("D2");

            foreach (UILabel lable in EXT_TurnText)
                lable.text = text;
        }

        public void SetPvPUserNick(string MyNick , string EnemyNick)
        {
            // Nickname labels are optional and skipped when unassigned.
            if (EXT_MyNick)
            {
                EXT_MyNick.text = MyNick;
            }

            if (EXT_EnemyNick)
            {
                EXT_EnemyNick.text = EnemyNick;
            }
        }

        public void UpdateBattleTimeLimit(int Minute , int Second)
        {
            if (EXT_PVPTImeLimitLabel == null)
                return;

            // With zero minutes the label reads 00 followed by the two-digit seconds, for example
            // 00:05.
            if (Minute != 0)
                EXT_PVPTImeLimitLabel.text = string.Format("{0:D2}:{1:D2}", Minute, Second);
            else
                EXT_PVPTImeLimitLabel.text = string.Format("00:{0:D2}", Second);
        }

        public override void OnEnd()
        {
        }
        
        /// <summary>
        /// 배속 모드를 설정한다. 
        /// </summary>
        /// <param name="isOn">true면 2배속 모드를 키고 false면 2배속 모드를 끈다.</param>
        public void UpdateSpeed(bool isOn)
        {
            // Exactly one of the two sprites is active, so the indicator always shows one state.
            if (isOn == true)
            {
                EXT_2XOn.gameObject.SetActive(true);
                EXT_2XOff.gameObject.SetActive(false);
            }
            else
            {
                EXT_2XOn.gameObject.SetActive(false);
                EXT_2XOff.gameObject.SetActive(true);
            }
        }
        
        public void SetWave(int now)
        {
            EXT_WaveNow.text = string.Format("{0}", now);
        }
        
        public void SetWaveMax(int max)
        {
            EXT_WaveMax.text = string.Format("{0}", max);        
        }
        
        /// <summary>
        /// 말풍선을 표시한다.
        /// </summary>
        public void ShowSpeechBubble()
        {
            EXT_SpeechBubble.SetActive(true);
        }
        
        /// <summary>
        /// 말풍선을 숨긴다.
        /// </summary>
        public void HideSpeechBubble()
        {
            EXT_SpeechBubble.SetActive(false);
        }
        
        /// <summary>
        /// 스킬 이름을 설정한다.
        /// </summary>
        public void SetSkillName(string name)
        {
            EXT_SkillName.text = name;
        }

        /// <summary>
        /// 게임 모드에 따른 HUD 를 결정함.
        /// </summary>
        public void SetGameMode(Share.Const_GameMode.E_GameMode Mode)
        {
            mCurMode = Mode;

            // Both roots are hidden first, so only one stays active; every mode other than PVP
            // shows the stage HUD.
            EXT_StageModeHUD.gameObject.SetActive(false);
            EXT_PVPModeHUD.gameObject.SetActive(false);

            if (mCurMode == Share.Const_GameMode.E_GameMode.PVP)
            {
                EXT_PVPModeHUD.gameObject.SetActive(true);
            }
            else
            {
                EXT_StageModeHUD.gameObject.SetActive(true);
            }
        }
    }
}
