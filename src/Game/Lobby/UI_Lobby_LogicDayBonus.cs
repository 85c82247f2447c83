/*
 * Shows the attendance reward window on a 28-day cycle. AttendanceDay is mapped to a day from 1 to
 * 28 and shown with the attendance type. The ToDayAttendaceCheck flag on the user's Information
 * limits the animated first showing to once. CheckCondition keeps the popup closed until the
 * tutorial has ended.
 */
using Share;
using Game.User;
using UnityEngine;

namespace Game.Lobby
{
    public class LogicDayBonus : GameLogicIElement
    {        
        /// <summary>
        /// Cycle length; day values wrap, so 29 becomes 1 and 56 becomes 28.
        /// </summary>
        private const int DAY_MAX = 28;

        GUIDayBonus m_DayBonus = null;

        public LogicDayBonus()
        {
            MyLogicState = LogicState.DayBonus;
            IsPopup = true;
        }

        public void Close()
        {
        }

        /// <summary>
        /// 출석버튼을 누를 경우 출석부 보여주기.
        /// </summary>
        public void ShowAttendaceBook()
        {
            // Shows the book whatever the daily flag says, and leaves that flag unchanged.
            var information = IManager<UserManager>.Instance.GetInformation();
            if (information == null)
            {
                Debug.LogError("DayBonus User.Information is NULL");
                return;
            }

            // A remainder of 0 means the last day of the cycle, so day 28 shows as 28 rather than
            // 0; an AttendanceDay of 0 also shows 28.
            int day = information.AttendanceDay % DAY_MAX;
            if (day == 0)
            {
                day = DAY_MAX;
            }

            m_DayBonus.UpdateWindow(day, information.AttendanceType);
            m_DayBonus.Show();
        }

        public void ShowWindow()
        {
            var information = IManager<UserManager>.Instance.GetInformation();
            if (information == null)
            {
                Debug.LogError("DayBonus User.Information is NULL");
                return;
            }

            // Nothing is shown before TUTORIAL_END, and setting the flag after the first showing
            // stops repeats that day.
            if (information.TutorialStep != Const_Tutorial.TUTORIAL_STEP.TUTORIAL_END)
            {
                return;
            }

            int day = information.AttendanceDay % DAY_MAX;	//28일 출석
            if (day == 0)
            {
                day = DAY_MAX;
            }

            if (information.ToDayAttendaceCheck == false)
            {
                m_DayBonus.UpdateWindow(day, information.AttendanceType);
                m_DayBonus.Show();

                information.ToDayAttendaceCheck = true;
            }
        }

        public override bool CheckCondition()
        {
            // Lets the popup open only after the tutorial has ended and before today's attendance
            // check has been recorded.
            var information = IManager<UserManager>.Instance.GetInformation();
            // 튜토리얼이 끝나기 전까지는 출석 보상을 출력하지 않는다.
            if (information.TutorialStep != Const_Tutorial.TUTORIAL_STEP.TUTORIAL_END)
            {
                return false;
            }

            // 이미 출석체크를 했는가?
            if(information.ToDayAttendaceCheck == true)
            {
                return false;
            }

            return true;
        }

        public override void OnBegin()
        {
            m_DayBonus = GetGUIElement<GUIDayBonus>();

            var information = IManager<UserManager>.Instance.GetInformation();

            int day = information.AttendanceDay % DAY_MAX;
            if (day == 0)
            {
                day = DAY_MAX;
            }

            m_DayBonus.UpdateWindow(day, information.AttendanceType);
            m_DayBonus.Show();

            var actionTween = m_DayBonus.GetComponent<TweenPosition>();

            // The first showing today plays the slide-in tween from its start position and sets
            // the flag; a later showing skips the tween and plays the reward animation instead.
            if (information.ToDayAttendaceCheck == false)
            {
                actionTween.enabled = true;
                information.ToDayAttendaceCheck = true;
                m_DayBonus.transform.position = actionTween.from;

            }
            else
            {
                actionTween.enabled = false;
                m_DayBonus.StartToDayRewardAnim(information.AttendanceType);
            }           
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
            RemoveGUIElement();
        }
    }
}
