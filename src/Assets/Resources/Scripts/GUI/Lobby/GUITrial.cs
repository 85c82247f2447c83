/*
 * Runs the trial screen, which shows a grid of special dungeon banners beside an infinite scroll
 * list of stages. The stage list is filtered by m_trialFilter, a key into
 * LogicTrial.StageDungeonList in which 0 is the all-stages group. OnBegin registers the banner
 * pool, builds one banner per special dungeon, selects the dungeon of the stored stage or falls
 * back to filter 0, and resets both scroll views at the end of the frame. Show refreshes each
 * banner's visibility and remaining time from synchronized time, then returns the filter to 0 and
 * reloads the stage count. Clicking a banner reads its IntIndex to change the filter.
 */
using UnityEngine;
using Game.GUI;
using Game.SceneUtility;
using System;
using System.Collections.Generic;
using Game.Table;
using Game.User;
using Manager = Game.Table.Manager;
using String = System.String;

namespace Game.Lobby
{
    public class GUITrial : InfiniteScrollViewMono<GUITrialStage>
    {
        public UIGrid EXT_DungeonGrid;
        public UIGrid EXT_StageGrid;
        public GameObject EXT_TrialDungeon;
        public GameObject EXT_TrialStage;
        public GameObject EXT_HideObject;

        public UIScrollView EXT_DungeonView;
        public UIScrollView EXT_StageView;

        private int m_trialFilter;
        /// <summary>
        /// Holds the fixed stage objects made in InitCreate, which OnEnd destroys.
        /// </summary>
        private List<GameObject> m_ObjectList = new List<GameObject>();
        /// <summary>
        /// Maps a special dungeon index to its banner object; AddDungeon fills it and
        /// UpdateTrialTime walks it.
        /// </summary>
        private Dictionary<int, GameObject> m_DungeonList = new Dictionary<int, GameObject>();

        /// <summary>
        /// Start and end values are parsed as the date, a space, then the time, all with this
        /// format: eight date digits, an hour with no leading zero, and two-digit minutes.
        /// </summary>
        public const string TIME_FORMAT = "yyyyMMdd H:mm";
        private const int MAX_CREAT_COUNT = 5;

        private GUITrialEvents m_trialEvents;

        public const int TRIALITEM_ID = 0;
        /// <summary>
        /// The pool id under which OnBegin registers EXT_TrialDungeon and under which OnEnd returns
        /// it.
        /// </summary>
        public const int TRIALDUNGEONITEM_ID = 1;

        /// <summary>
        /// The base infinite-scroll setup runs before the fixed stage objects are built.
        /// </summary>
        public void Awake()
        {
            AwakeInfinite();
            InitCreate();
        }

        /// <summary>
        /// Makes MAX_CREAT_COUNT (5) copies of EXT_TrialStage under the stage grid, each with an
        /// IntIndex and a click handler that goes to GUITrialEvents.OnClickStart through the lazily
        /// cached TrialEvents.
        /// </summary>
        private void InitCreate()
        {
            for (int i = 0; i < MAX_CREAT_COUNT; i++)
            {
                GameObject obj = GameObject.Instantiate(EXT_TrialStage) as GameObject;

                obj.transform.parent = EXT_StageGrid.transform;
                // Setting transform.parent keeps the world transform, so local scale and position
                // are reset to sit correctly in the grid.
                obj.transform.localScale = Vector2.one;
                obj.transform.localPosition = Vector2.zero;

                GameUtil.SetGameObjectLayer(obj, EXT_StageGrid.gameObject.layer);

                // IntIndex Add
                if (obj.GetComponent<IntIndex>() == null)
                {
                    obj.AddComponent<IntIndex>();
                }

                // Button     
                UIButton button = obj.GetComponent<UIButton>();
                button.onClick.Add(new EventDelegate(TrialEvents.OnClickStart));

                m_ObjectList.Add(obj);
            }
        }

        protected override void InitDataInfinite()
        {
            // Sets the scroll view's data count to the number of stages under the current filter,
            // or 0 when that filter has no list, then reinitialises the view.
            LogicTrial trial = MyLoic as LogicTrial;

            int trialCount = 0;

            if (trial.StageDungeonList.ContainsKey(m_trialFilter))
                trialCount = trial.StageDungeonList[m_trialFilter].Count;

            ScrollView.DataNum = trialCount;

            ScrollView.InitData();
        }

        public override void OnBegin()
        {
            // Each banner the pool creates gets an IntIndex from onCreateTrialDungeon, which
            // OnClickDungeon later reads.
            UIPool.Pooling(TRIALDUNGEONITEM_ID,
                            EXT_TrialDungeon,
                            onCreateTrialDungeon,
                            true);
            
            // 초기필터를 모든 스테이지 그룹으로 설정 (그룹 인덱스 0인 애들이 모든 스테이지 그룹임)
            m_trialFilter = 0;

            EXT_HideObject.SetActive(true);

            InitDungeon();
        }

        private void InitDungeon()
        {
            Information info = IManager<UserManager>.Instance.GetInformation();

            LogicTrial trial = MyLoic as LogicTrial;

            //던전
            foreach (int spIndex in trial.SpecialDungeonList.Keys)
            {
                AddDungeon(spIndex, trial.SpecialDungeonList[spIndex]);
            }

            // A stored stage index of -1 means none, so the all-stages filter is used instead.
            if (OnClickDungeonByStageIndex(trial.StageIndex) == false)
                SetTrialFilter(0);
            
            // Stopping first leaves only one pending reset when InitDungeon runs again before the
            // frame ends.
            StopCoroutine("ResetPosition");
            StartCoroutine("ResetPosition");
        }

        System.Collections.IEnumerator ResetPosition()
        {
            // The reset waits until the end of the frame, after the children added this frame are
            // in place.
            yield return new WaitForEndOfFrame();

            // Reset Position
            ResetScrollDungeon();
            ResetScrollStage();
        }

        /// <summary>
        /// Changing the filter recounts the stages and snaps the stage view back to its start.
        /// </summary>
        public void SetTrialFilter(int filter)
        {
            m_trialFilter = filter;

            InitDataInfinite();

            ResetScrollStage();
        }

        public void ResetScrollDungeon()
        {
            EXT_DungeonView.ResetPosition();
        }

        public void ResetScrollStage()
        {
            EXT_StageView.ResetPosition();
        }

        public override void OnUpdate()
        {
        }

        public override void Show()
        {
            UpdateTrialTime();
        }

        public override void OnEnd()
        {
            UIPool.Return(TRIALDUNGEONITEM_ID, EXT_TrialDungeon);

            foreach (GameObject obj in m_ObjectList)
            {
                if (obj == null)
                    continue;

                Destroy(obj);
            }
        }

        // 던전 추가
        public void AddDungeon(int sp_index, SpecialDungeon sp_dungeon)
        {
            GameObject gameObject = UIPool.Request(TRIALDUNGEONITEM_ID);
            gameObject.transform.parent = EXT_DungeonGrid.transform;
            gameObject.transform.localScale = Vector3.one;

            GameUtil.SetGameObjectLayer(gameObject, EXT_DungeonGrid.gameObject.layer);

            GUITrialDungeon stage = gameObject.GetComponent<GUITrialDungeon>();
            stage.InitData(sp_dungeon);

            UIButton button = stage.GetComponent<UIButton>();
            button.onClick.Add(new EventDelegate(OnClickDungeon));
            // Dictionary.Add throws on a duplicate key, so each sp_index may be added only once
            // for the screen's lifetime.
            m_DungeonList.Add(sp_index, gameObject);
        }

        public void OnClickDungeon()
        {
            // UIButton.current is the button whose onClick is firing, so this one handler serves
            // every banner.
            var inIdx = UIButton.current.GetComponent<Game.GUI.IntIndex>();
            SetTrialFilter(inIdx.Index);
        }

        /// <summary>
        /// Returns false only for -1. Otherwise it looks up the SpecialDungeon row for that index
        /// and filters by the row's Index. For example, index 12 leads to row 12, and m_trialFilter
        /// becomes that row's Index.
        /// </summary>
        public bool OnClickDungeonByStageIndex(int index)
        {
            if (index == -1)
                return false;

            SpecialDungeon sd = Manager.Get<SpecialDungeon>(index);
            SetTrialFilter(sd.Index);
            return true;
        }

        GUITrialEvents TrialEvents
        {
            get
            {
                if(m_trialEvents == null)
                    m_trialEvents = GetComponent<GUITrialEvents>();

                return m_trialEvents;
            }
        }

        /// <summary>
        /// Fills the pooled stage object at datapos with the stage from the filtered list. It
        /// returns null when the base gives null, when the filter has no list, when datapos is past
        /// the end, or when the entry is null. For example, with 3 stages, datapos 3 returns null.
        /// </summary>
        protected override GUITrialStage InitObject(GameObject obj, int datapos)
        {
            GUITrialStage ret = base.InitObject(obj, datapos);

            if (ret == null)
                return null;

            LogicTrial trial = MyLoic as LogicTrial;

            if (trial.StageDungeonList.ContainsKey(m_trialFilter) == false)
                return null;

            List<Stage> stageList = trial.StageDungeonList[m_trialFilter];

            if (stageList.Count <= datapos)
                return null;

            Stage trialData = stageList[datapos];

            if (trialData == null)
                return null;

            ret.SetTrialData(trialData);

            return ret;
        }

        public void UpdateTrialTime()
        {
            LogicTrial trial = MyLoic as LogicTrial;

            foreach(int spIndex in m_DungeonList.Keys)
            {
                if (trial.SpecialDungeonList.ContainsKey(spIndex) == false)
                    return;

                SpecialDungeon sp_dungeon = trial.SpecialDungeonList[spIndex];
                GUITrialDungeon trial_dungeon = m_DungeonList[spIndex].GetComponent<GUITrialDungeon>();

                TimeSpan IntervalTime;
                // Sudden dungeons compare only the time of day, so their window repeats daily. The
                // others compare full date-times built from the date and time fields.
                if (sp_dungeon.IsSuddenlyDungeon())
                {
                    TimeSpan startTime = TimeSpan.Parse(sp_dungeon.Start_time);
                    TimeSpan endTime = TimeSpan.Parse(sp_dungeon.End_time);
                    TimeSpan currentTime = SynchronizationTime.GetSysDate().TimeOfDay;
                    
                    IntervalTime = endTime.Subtract(currentTime);
                    // A dungeon is active when start <= now <= end. For example, start 10:00, end
                    // 12:00 and now 11:30 make it active with 0:30 remaining.
                    bool _isActive = (currentTime < startTime || currentTime > endTime) ? false : true;

                    m_DungeonList[spIndex].SetActive(_isActive);
                    if (_isActive)
                    {
                        trial_dungeon.EXT_StageImage.sprite2D = IconResource.CreateIconSprite(sp_dungeon.Banner_image);
                    }
                }
                else
                {
                    DateTime startTime = DateTime.ParseExact(String.Format("{0} {1}", sp_dungeon.Start_date, sp_dungeon.Start_time), TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                    DateTime endTime = DateTime.ParseExact(String.Format("{0} {1}", sp_dungeon.End_date, sp_dungeon.End_time), TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                    DateTime currentTime = SynchronizationTime.GetSysDate();

                    IntervalTime = endTime.Subtract(currentTime);
                    bool _isActive = (currentTime < startTime || currentTime > endTime) ? false : true;

                    m_DungeonList[spIndex].SetActive(_isActive);
                    if (_isActive)
                    {
                        trial_dungeon.EXT_StageImage.sprite2D = IconResource.CreateIconSprite(sp_dungeon.Banner_image);
                    }
                }

                // 남은 시간
                if (IntervalTime.Days > 0)
                {
                    trial_dungeon.EXT_RemainTime.text = string.Format(GameText.GetText(293), IntervalTime.Days);
                }
                else if (IntervalTime.Hours > 0)
                {
                    trial_dungeon.EXT_RemainTime.text = string.Format(GameText.GetText(294), IntervalTime.Hours);
                }
                else if (IntervalTime.Minutes > 0)
                {
                    trial_dungeon.EXT_RemainTime.text = string.Format(GameText.GetText(295), IntervalTime.Minutes);
                }
                else
                {
                    trial_dungeon.EXT_RemainTime.text = GameText.GetText(292);
                }
            }

            // The grid is repositioned now and flagged to reposition again on its next update,
            // after banner visibility has changed.
            EXT_DungeonGrid.Reposition();

            EXT_DungeonGrid.repositionNow = true;
            // Each Show returns the stage list to the all-stages group, whatever dungeon was
            // selected before.
            m_trialFilter = 0;
            InitDataInfinite();
        }

        private void onCreateTrialDungeon(GameObject trialObject)
        {
            // This IntIndex is the component OnClickDungeon reads to pick the filter.
            trialObject.AddComponent<IntIndex>();
        }

        private void onCreateTrialStage(GameObject trialObject)
        {
            trialObject.AddComponent<IntIndex>();
        }

        public override void Hide()
        {
            //로비레이어로 빠져나가~
            IManager<LogicManager>.Instance.PopGameLogic();
        }
    }
}
