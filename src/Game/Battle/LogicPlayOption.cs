/*
 * Holds the battle's skill-auto and speed options. Initialize reads both from SaveData and applies
 * them. SetSkillAuto mirrors the auto flag to the button, the save and GameProcess.AUTO_SKILL, and
 * Set2X picks the default time scale, applies it, saves it and updates the game panel. ChangeScale
 * sets a temporary scale, which RestoreScale returns to the chosen default and
 * RestoreStandardScale returns to 1.
 */
using Game.Relation;

namespace Game.Battle
{
    public class LogicPlayOption : GameLogicIElement
    {
        public const float StandardScale = 1f;
        /// <summary>
        /// Normal speed is 1.2 and doubled speed is 1.7, so the default scale is never 1. For
        /// example, Set2X(true), then ChangeScale(0.5), then RestoreScale ends at 1.7.
        /// </summary>
        public const float X1 = 1.2f;        
        public const float X2 = 1.7f;        

        private bool m_isSkillAuto;
        private bool m_is2XSpeed;
        private GUIAutoButton m_autobuttonGUI;
        private UIButton m_autoButton;
        private float m_defaultTimeScale = 1.2f;

        public bool IsAuto
        {
            get { return m_isSkillAuto; }
        }

        public bool Is2XSpeed
        {
            get { return m_is2XSpeed; }
        }

        public LogicPlayOption()
        {
            MyLogicState = LogicState.PlayOption;
            IsOverView = true;
        }

        public override void OnBegin()
        {
            m_defaultTimeScale = X1;
        }

        public override void OnUpdate()
        {
           
        }

        public override void OnEnd()
        {
            RemoveGUIElement();
        }

        public void Initialize()
        {
            // Any nonzero saved value means on, and a missing key reads as 0, which means off.
            bool isAuto = SaveData.Instance.GetInt("KEY_SKILL_AUTO", 0) == 0 ? false : true;
            bool is2X = SaveData.Instance.GetInt("KEY_2XSPEED", 0) == 0 ? false : true;

            SetSkillAuto(isAuto);
            Set2X(is2X);
        }

        /// <summary>
        /// Fetched on first use and cached afterwards.
        /// </summary>
        private GUIAutoButton AutoBUttonGUI
        {
            get
            {
                if (m_autobuttonGUI == null)
                {
                    m_autobuttonGUI = GetGUIElement<GUIAutoButton>();
                }
                return m_autobuttonGUI;
            }
        }

        private UIButton AutoButton
        {
            get
            {
                if (m_autoButton == null)
                {
                    m_autoButton = AutoBUttonGUI.GetComponent<UIButton>();
                }
                return m_autoButton;
            }
        }

        /// <summary>
        /// Same as SetSkillAuto, but it also runs in PvP mode and writes nothing to the save.
        /// </summary>
        public void SetSkillAuto_A(bool isSkillAuto)
        {
            AutoBUttonGUI.SetActivate(isSkillAuto);
            m_isSkillAuto = isSkillAuto;
            GameProcess.AUTO_SKILL = isSkillAuto;
        }

        public void SetSkillAuto(bool isSkillAuto)
        {
            // In PvP mode the call changes nothing: not the flag, the button or the save.
            if (IManager<Manager>.Instance.IsPvPMode)
                return;

            AutoBUttonGUI.SetActivate(isSkillAuto);
            SaveData.Instance.SetInt("KEY_SKILL_AUTO", isSkillAuto ? 1 : 0);
            m_isSkillAuto = isSkillAuto;
            GameProcess.AUTO_SKILL = isSkillAuto;
        }

        public void Set2X(bool is2X)
        {
            if (is2X)
            {
                m_defaultTimeScale = X2;
                ChangeScale(m_defaultTimeScale);
            }
            else
            {
                m_defaultTimeScale = X1;
                ChangeScale(m_defaultTimeScale);
            }

            SaveData.Instance.SetInt("KEY_2XSPEED", is2X ? 1 : 0);
            GUIGamePanel ui_gamePanel = GetGUIElement<GUIGamePanel>();
            ui_gamePanel.UpdateSpeed(is2X);
            m_is2XSpeed = is2X;
        }

        /// <summary>
        /// Leaves m_defaultTimeScale untouched, so RestoreScale can undo it.
        /// </summary>
        public void ChangeScale(float value)
        {
            TimeController.Instance.SetTimeScale(value);
        }

        public void RestoreScale()
        {
            TimeController.Instance.SetTimeScale(m_defaultTimeScale);
        }
        public void RestoreStandardScale()
        {
            TimeController.Instance.SetTimeScale(StandardScale);
        }
    }
}
