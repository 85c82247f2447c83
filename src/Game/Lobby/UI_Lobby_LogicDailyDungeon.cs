/*
 * Drives the daily dungeon screen for one day of the week, chosen before the push by
 * PushDailyDungeon and kept in m_SelectDayOfWeek. OnBegin fetches the GUI and calls
 * SetDailyDungeon. That call marks the day toggle, loads the day's dungeons from the
 * SpecialDungeon table into the GUI, and blocks the view unless the day matches the synchronized
 * system date. Later selections only forward indices to the GUI.
 */
using Game.Table;
using System.Linq;
using UnityEngine;

namespace Game.Lobby
{
    public class LogicDailyDungeon : GameLogicIElement
    {
        private GUIDailyDungeon m_uiDailyDungeon = null;
        /// <summary>
        /// Day stored as an int and compared through System.DayOfWeek, so 0 is Sunday through 6 for
        /// Saturday.
        /// </summary>
        private int m_SelectDayOfWeek = 0;
        /// <summary>
        /// Filled by SetDungeonInformation and null until OnBegin has run.
        /// </summary>
        private SpecialDungeon[] m_dungeonData = null;

        public LogicDailyDungeon()
        {
            MyLogicState = LogicState.DailyDungeon;
            IsOverView = true;
        }

        public int SelectedDayIndex
        {
            get { return m_SelectDayOfWeek; }
            set { m_SelectDayOfWeek = value; }
        }

        public SpecialDungeon[] DungeonData
        {
            get { return m_dungeonData; }
        }

        public int SelectedStageIndex { get; set; }

        public override void OnBegin()
        {
            m_uiDailyDungeon = GetGUIElement<GUIDailyDungeon>();

            SetDailyDungeon(m_SelectDayOfWeek);
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
            RemoveGUIElement();
        }

        //inspector 등록..........................
        public void Show()
        {
            m_uiDailyDungeon.Show();
        }
        public void Hide()
        {
            m_uiDailyDungeon.Hide();
        }

        //설정....................................
        public void SetDailyDungeon(int dayOfWeek)
        {
            // The day is stored first so IsStartDungeon matches the day whose dungeons are shown.
            m_SelectDayOfWeek = dayOfWeek;

            //요일 선택된거 주기...
            InitDayOfWeekToggle(dayOfWeek);

            //해당 요일의 Dungeon들 정보 셋팅
            SetDungeonInformation(dayOfWeek);

            //오늘 속한 요일인가 아닌가인지 체크..
            SetDayOfWeekBlock(dayOfWeek);
        }

        //요일 설정...............................
        public void InitDayOfWeekToggle(int dayOfWeek)
        {
            m_uiDailyDungeon.SetToggleButton(dayOfWeek);
        }

        /// <summary>
        /// 해당요일의 Dungeon 스테이지리스트를 불러오고 부모 inspectord 붙은 곳에 던지기~
        /// </summary>
        public void SetDungeonInformation(int dayOfWeek)
        {
            // Keeps only DailyDungeon-type rows whose Week_type equals the day; an empty result is
            // still passed to the GUI.
            m_dungeonData = Manager.GetTable<SpecialDungeon>().Elements.Select(
            (pair) => { return (SpecialDungeon)pair.Value; }).Where(
                (dungeon) => { return dungeon.Stage_type == SpecialDungeon.StageType.DailyDungeon &&
                dungeon.Week_type == dayOfWeek; }).ToArray();

            //정보 넘기기..
            m_uiDailyDungeon.SetDailyDungeonInfo(m_dungeonData);
        }

        /// <summary>
        /// The block is active for every day except today according to SynchronizationTime; on a
        /// Wednesday only day 3 is unblocked.
        /// </summary>
        public void SetDayOfWeekBlock(int dayOfWeek)
        {
            //클라 날짜와 일치한가?!
            m_uiDailyDungeon.SetActiveBlock(((System.DayOfWeek)SynchronizationTime.GetSysDate().DayOfWeek == (System.DayOfWeek)dayOfWeek) ? false : true);
        }

        /// <summary>
        /// True only for the day currently selected on this screen.
        /// </summary>
        public bool IsStartDungeon(int dayOfWeek)
        {
            //선택한 요일만 입장하도록..
            return (dayOfWeek == m_SelectDayOfWeek) ? true : false;
        }

        public void SelectDungeon(int index)
        {
            SelectedStageIndex = index;
            m_uiDailyDungeon.SetDungeonRewardInfo(index);
        }

        /// <summary>
        /// nIndex는 dungeon index로 본다...
        /// </summary>
        public void SpriteHover(int nIndex)
        {
            m_uiDailyDungeon.SpriteHover(nIndex);
        }

        /// <summary>
        /// SelectedDayIndex is set before the push so OnBegin builds that day.
        /// </summary>
        public static void PushDailyDungeon(int dayindex)
        {
            LogicDailyDungeon dailyDungeon = IManager<LogicManager>.Instance.Get2<LogicDailyDungeon>();
            dailyDungeon.SelectedDayIndex = dayindex;

            IManager<LogicManager>.Instance.PushGameLogic<LogicDailyDungeon>(dailyDungeon, true);
        }
    }
}
