/*
 * Gathers every asset path a battle needs into one list, then works through it one
 * SkeletonDataAsset at a time while reporting progress to whichever loading screen is bound.
 * StartGame, which reads the stage's waves, and StartPVP, which takes an enemy unit list, both
 * call Clear, bind the screen delegates, collect paths and hand m_connector, which wraps this
 * object, to a new thread from the thread manager. LoadNext loads the next queued path and returns
 * 1 while more remain, 0 after the last and -1 on failure, and LoadEnd then finishes the load.
 * OnBegin must run first, since Clear and the collectors use m_loadList.
 */
using System.Collections.Generic;
using Game.Thread;
using Debug = UnityEngine.Debug;
using Share;
using Game.Table;
using Manager = Game.Table.Manager;
using Game.SceneUtility;
using Game.User;
using Game.Lobby;
using Team = Game.User.Team;
using System.Linq;

namespace Game.Battle
{
    public class Loading : GameLogicIElement
    {
        /// <summary>
        /// Collect_Common queues the hit and stay effects for every battle, ahead of the stage's
        /// own layer paths.
        /// </summary>
        public const string HIT_EFFECT_PATH = "Data/Adventure_Effect/HitEffect/Group1/hiteff.asset";
        public const string STAY_EFFECT_PATH = "Data/Adventure_Effect/Common/stay.asset";
        /// <summary>
        /// Lets the start methods bind the progress and hide calls of either GUIPVPLoading or
        /// GUILoading, so LoadNext and LoadEnd can report without knowing which screen is showing.
        /// </summary>
        private delegate void FuncUpdateProgess(int min, int max);
        private delegate void FuncHideGUI();

        private System.Action m_endAction;
        private List<string> m_loadList;
        private int m_loadCount;
        private LoadingThreadConnector m_connector;       
        FuncUpdateProgess mUpdateProgress = null;
        FuncHideGUI mHideGUI = null;

        /// <summary>
        /// This list is static, so assets kept by any instance are Reset and dropped by the next
        /// Clear on any instance.
        /// </summary>
        private static List<SkeletonDataAsset> mLoadingRes = new List<SkeletonDataAsset>();
        /// <summary>
        /// Set when a start method begins and cleared only by a successful LoadEnd, so a failed
        /// load leaves it true.
        /// </summary>
        public static bool IsSecneLoading = false;

        public override void OnBegin()
        {
            m_loadList = new List<string>();
            m_connector = new LoadingThreadConnector(this);
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }
        
        /// <summary>
        /// Returns false, without collecting or starting a thread, when the selected common team
        /// has no leader or the PvP screen rejects the leader pair. By then Clear has already run
        /// and IsSecneLoading is already set.
        /// </summary>
        public bool StartPVP(Table.Stage stage, int EnemyLeaderDradeRexID, int[] EnemyMonsterIndex, string EnemyUserNick, System.Action endAction)
        {
            IsSecneLoading = true;
            Clear();

            m_endAction = endAction;
            var guiPVPLoading = GetGUIElement<GUIPVPLoading>();
            var team = UserManager.Get<Team>();
            var myLeader = team.GetLeader(eTeamUseType.TS_COMMON, team.GetSelectTeamIndex(eTeamUseType.TS_COMMON));
            if (myLeader == null)
            {
                return false;
            }

            int MyLeaderDradeRexID = myLeader.Data.Index;
            bool bSuccess = guiPVPLoading.SetLeaderDraderex(MyLeaderDradeRexID, EnemyLeaderDradeRexID);
            if (!bSuccess)
            {
                return false;
            }

            var manager = IManager<UserManager>.Instance;
            var myInformation = manager.Get<Information>();

            GUIGamePanel ui_gamePanel = GetGUIElement<GUIGamePanel>();

            // Without user information, the own nickname shows as the placeholder UnKnown on both
            // the loading screen and the game panel.
            if (myInformation == null)
            {
                guiPVPLoading.SetPvPUserNick("UnKnown", EnemyUserNick);
                ui_gamePanel.SetPvPUserNick("UnKnown", EnemyUserNick);
            }
            else
            {
                guiPVPLoading.SetPvPUserNick(myInformation.NickName, EnemyUserNick);
                ui_gamePanel.SetPvPUserNick(myInformation.NickName, EnemyUserNick);
            }

            mUpdateProgress = guiPVPLoading.SetProgress;
            mHideGUI = guiPVPLoading.Hide;

            collect_PVP(stage, EnemyMonsterIndex);

            // With nothing to load, the bar is filled and LoadEnd(true) runs the end action at
            // once. Otherwise the bar starts at 0 of the path count.
            if (m_loadList.Count <= 0)
            {
                guiPVPLoading.SetProgress(1, 1);
                LoadEnd(true, string.Empty);
            }
            else
            {
                guiPVPLoading.SetProgress(0, m_loadList.Count);
            }
            
            guiPVPLoading.Show();
            var thread = IManager<Game.Thread.Manager>.Instance.CreateThread<LoadingThreadConnector>(m_connector);
            return true;
        }
        public void StartGame(Table.Stage stage, eTeamUseType UseType, System.Action endAction)
        {
            IsSecneLoading = true;
            Clear();

            m_endAction = endAction;
            int maxTipCount = Game.Table.Manager.Count<RandomTip>();
            // Integer Range excludes the upper bound, so randomTip runs from 0 to count-1 and the
            // tip is fetched by key 1 to count; with 5 tips the keys are 1..5. randomInfo likewise
            // runs from 0 to 9.
            int randomTip = UnityEngine.Random.Range(0, maxTipCount);
            var tip = Game.Table.Manager.Get<RandomTip>(randomTip + 1);

            int randomInfo = UnityEngine.Random.Range(0, 10);

            GUILoading ui_loading = GetGUIElement<GUILoading>();
            ui_loading.Show();
            ui_loading.SetUnitInformation(randomInfo, GameText.GetText(tip.StringIndex));

            mUpdateProgress = ui_loading.SetProgress;
            mHideGUI = ui_loading.Hide;
            
            collect(stage, UseType);

            if (m_loadList.Count <= 0)
            {
                ui_loading.SetProgress(1, 1);
                LoadEnd(true, string.Empty);
            }
            else
            {
                ui_loading.SetProgress(0, m_loadList.Count);
            }
            // The result-screen sounds are loaded straight through the asset manager, outside
            // m_loadList, so they do not count toward the progress bar.
            IManager<AssetManager>.Instance.Load<UnityEngine.AudioClip>(GameState_Result.USER_EXP_GAGE_SOUND);
            IManager<AssetManager>.Instance.Load<UnityEngine.AudioClip>(GameState_Result.GET_REWARD_SOUND);

            var thread = IManager<Game.Thread.Manager>.Instance.CreateThread<LoadingThreadConnector>(m_connector);
        }
        /// <summary>
        /// Precondition: m_loadCount is below the list count, or ElementAt throws. OutPath is set
        /// before loading so a failure can be reported with its path, and a -1 return leaves
        /// m_loadCount unchanged. With three paths, successful calls return 1, 1, 0 and report
        /// progress 1/3, 2/3, 3/3.
        /// </summary>
        public int LoadNext(ref string OutPath)
        {
            string path = m_loadList.ElementAt(m_loadCount);
            OutPath = path;

            SkeletonDataAsset asset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
            if (asset == null)
            {
                Debug.LogError("SkeletonDataAsset is null. " + path);
                return -1;
            }
            Spine.SkeletonData skeletonData = asset.GetSkeletonData(true);
            if (skeletonData == null)
            {
                Debug.LogError("Skeleton data is null. " + path);
                return -1;
            }

            List<Spine.Animation> ani = skeletonData.animations;
            // Every animation name in the skeleton is cached for this path under both the a tag
            // and the h tag.
            foreach (Spine.Animation data in ani)
            {
                TextKeyCountCacheHelperUtil.Cache(path, data.Name, "a");
                TextKeyCountCacheHelperUtil.Cache(path, data.Name, "h");
            }

            if (mUpdateProgress != null)
            {
                mUpdateProgress(m_loadCount + 1, m_loadList.Count);
            }

            m_loadCount++;
            if (m_loadCount >= m_loadList.Count)
            {
                return 0;
            }
            mLoadingRes.Add(asset);
            return 1;
        }
        /// <summary>
        /// On success the flag clears, m_endAction runs (so it must be set) and the bound screen
        /// hides. On failure a message box with msg appears whose OK quits the application, while
        /// the screen stays up and the flag stays set.
        /// </summary>
        public void LoadEnd(bool bLoadSucced, string msg)
        {
            IsSecneLoading = !bLoadSucced;
            if (bLoadSucced)
            {
                m_endAction();
            }
            if (!bLoadSucced)
            {
                Game.GUI.MessageBox.ShowOK("리로스 로딩 실패\n" + msg
                    , () => { UnityEngine.Application.Quit(); }
                    , null);
            }
            else
            {
                if (mHideGUI != null)
                {
                    mHideGUI();
                }
            }
        }

        private void Collect_MyTeamDraderex(eTeamUseType UseType)
        {
            var team = UserManager.Get<Team>();
            // Walks the five slots of the team selected for UseType; empty slots come back null
            // and are skipped.
            for (int i = 0; i < 5; i++)
            {
                var draderex = team.GetDraderex(UseType, team.GetSelectTeamIndex(UseType), i);
                if (draderex == null)
                    continue;

                collectUnit(draderex.Data);
            }
        }
        private void Collect_Common(Table.Stage stage)
        {
            addNotNull(HIT_EFFECT_PATH);
            addNotNull(STAY_EFFECT_PATH);

            addNotNull(stage.BackEffectPath);
            addNotNull(stage.BackPath);
            addNotNull(stage.CenterPath);
            addNotNull(stage.FrontEffectPath);
            addNotNull(stage.FrontPath);
        }


        private void collect_PVP(Table.Stage stage, int[] EnemyMonsterIndex)
        {
            Collect_MyTeamDraderex(eTeamUseType.TS_COMMON);
            Collect_Common(stage);

            //NOTE: 적 Unit들 Load를 위한 정보 수집
            for (int i = 0; i < EnemyMonsterIndex.Length; i++)
            {
                if (EnemyMonsterIndex[i] == 0)
                    continue;

                Unit unitData = Game.Table.Manager.Get<Unit>(EnemyMonsterIndex[i]);

                collectUnit(unitData);
            }
        }

        /// <summary>
        /// Walks the first WaveCount entries of the stage's WaveIndex. Waves missing from the table
        /// are skipped, and monster index 0 marks an empty slot.
        /// </summary>
        private void collect(Table.Stage stage, eTeamUseType UseType)
        {
            Collect_MyTeamDraderex(UseType);
            Collect_Common(stage);

            //NOTE: 적 Unit들 Load를 위한 정보 수집
            for (int i = 0; i < stage.WaveCount; i++)
            {
                int waveIndex = stage.WaveIndex[i];
                Table.Wave wave = Game.Table.Manager.Get<Table.Wave>(waveIndex);

                if (wave == null)
                    continue;

                for( int j = 0; j<wave.MonsterIndex.Length; j++ )
                {
                    if (wave.MonsterIndex[j] == 0)
                        continue;

                    Unit unitData = Game.Table.Manager.Get<Unit>(wave.MonsterIndex[j]);

                    collectUnit(unitData);
                }
            }
        }

        /// <summary>
        /// Null or empty paths are dropped, but duplicates are not, so a path shared by two units
        /// is queued, loaded and counted twice.
        /// </summary>
        private void addNotNull(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            m_loadList.Add(path);
        }
        /// <summary>
        /// Queues the unit's own path, then the effect of its basic skill action, then the action
        /// of each listed skill. A skill missing from the table is logged and skipped.
        /// </summary>
        private void collectUnit(Unit unitData)
        {
            addNotNull(unitData.UnitPath);

            //기본기
            collectActionData(unitData.BasicSkillIndex);

            for (int i = 0; i < unitData.SkillIndex.Length; i++)
            {
                int skillIndex = unitData.SkillIndex[i];
                UnitSkill skill = Game.Table.Manager.Get<UnitSkill>(skillIndex, 0);
                if (skill == null)
                {
                    Debug.LogError(string.Format("NULL SKILL. UNIT[{0}] SKILL[{1}]", unitData.Index, skillIndex));
                    continue;
                }

                collectActionData(skill.ActionIndex);
            }
        }

        private void collectActionData(int actionIndex)
        {
            Action actionData = Game.Table.Manager.Get<Action>(actionIndex);
            if (actionData == null)
            {
                Debug.LogError(string.Format("NULL ACTION. ACTION[{0}]", actionIndex));
                return;
            }

            // Laser actions also need their projectile's animation, which is found through
            // ActionProjectileValue.
            if (actionData.Motion == E_AttackMotion.LASER)
            {
                int projectileIndex = actionData.ActionProjectileValue;
                Table.Projectile projectile = Game.Table.Manager.Get<Table.Projectile>(projectileIndex);

                addNotNull(projectile.AnimationPath);
            }

            //Sprite, Sound, ....
            addNotNull(actionData.BaseEffectPath);
        }

        /// <summary>
        /// Runs at the start of each load. It drops the previous GUI bindings and end action, and
        /// resets each asset held from earlier loads before emptying that list. It then empties the
        /// path list, rewinds the counter and forces a garbage collection to reclaim the released
        /// data.
        /// </summary>
        public void Clear()
        {
            mHideGUI = null;
            mUpdateProgress = null;
            m_endAction = null;

            for (int i = 0; i < mLoadingRes.Count; i++)
            {
                mLoadingRes[i].Reset();
            }
            mLoadingRes.Clear();
            m_loadList.Clear();
            m_loadCount = 0;
            System.GC.Collect();
        }
    }
}
