/*
 * Lays out one zone of a stage map from pooled UI objects: a background and title, stage buttons
 * and dotted roads between points. OnBegin must run first, since it registers the three pools,
 * finds the click handler and fills the state-to-display table that DrawStage reads. Each object
 * taken from a pool is recorded in m_poolList with its pool id. ClearStageZone, which runs from
 * Hide and OnEnd, returns all of them at once, so a redraw is a clear followed by new Draw calls.
 */
namespace Game.Lobby
{
    using Game.GUI;
    using Game.SceneUtility;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GUIStageZone : GameGUIIElement
    {
        private const float BACKGROUND_SCALE = 1.26f;
        public UI2DSprite EXT_Background;
        public GameObject EXT_StagePrefab;
        public GameObject EXT_RoadPrefab;
        public GameObject EXT_NextRoad;
        public UILabel EXT_StageZoneDifficult;
        public UILabel EXT_StageZoneName;
        private GUICyberworldEvents m_events;
        /// <summary>
        /// Maps each object taken from a pool to the id of the pool it came from, so it can be
        /// returned to that pool later.
        /// </summary>
        private Dictionary<GameObject, int> m_poolList = new Dictionary<GameObject, int>();
        /// <summary>
        /// Chooses the display routine for each stage state. A state missing from this table makes
        /// DrawStage throw a KeyNotFoundException.
        /// </summary>
        private Dictionary<LogicCyberworld.E_StageState, Action<GameObject, string, bool, bool>> m_showStage = new Dictionary<LogicCyberworld.E_StageState, Action<GameObject, string, bool, bool>>();

        public void ClearStageZone()
        {
            foreach (KeyValuePair<GameObject, int> pair in this.m_poolList)
            {
                // Each object goes back to the pool it was requested from, using the id stored
                // when it was drawn.
                UIPool.Return(pair.Value, pair.Key);
            }
            // Clearing the list once every object is returned keeps a later clear from returning
            // the same objects twice.
            this.m_poolList.Clear();
        }

        public GameObject DrawStage(LogicCyberworld.E_StageState state, int stageIndex, string name, Vector2 position, bool isDeath, bool isSkill, bool isClick = true)
        {
            GameObject item = UIPool.Request(POOL_STAGE);
            item.transform.parent = base.gameObject.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = position;
            // This IntIndex is the one OnSetting added when the pool built the object. The stage
            // index stored here lets the shared click handler tell which stage was pressed.
            IntIndex component = item.GetComponent<IntIndex>();
            component.Index = stageIndex;
            UIButton button = item.GetComponent<UIButton>();
            // Pooled buttons keep their old listeners, so they are cleared first to avoid stacking
            // duplicate click handlers.
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.m_events.OnClickStageList)));
            button.enabled = isClick;
            // Only the CLEAR handler uses isDeath and isSkill. The other states ignore both flags.
            this.m_showStage[state](item, name, isDeath, isSkill);
            this.m_poolList.Add(item, POOL_STAGE);
            return item;
        }

        public void DrawRoad(Vector2 start, Vector2 end, bool IsClear = true)
        {
            Vector2 vector = end - start;
            float magnitude = vector.magnitude;
            // One marker slot per whole 20 units of distance. For example, a distance of 100 gives
            // 5 slots and a step of 0.2. Under 20 units gives 0 slots, and the loop then places
            // nothing.
            int num = ((int) magnitude) / 20;
            float t = ((float) 1) / ((float) num);
            float num3 = 0f;
            for (int i = 0; i < num; i++)
            {
                // Skipping i == 0 leaves the start point empty. Because i never reaches num, the
                // end point is also left empty. With 5 slots, markers land at 0.2, 0.4, 0.6 and
                // 0.8 of the way, which is 4 markers. A distance of 45 gives a single midpoint
                // marker. A distance of 30 gives none.
                if ((i != 0) && (num != i))
                {
                    num3 += t;
                    GameObject item = null;
                    if (IsClear)
                    {
                        item = UIPool.Request(POOL_CLEARROAD);
                        this.m_poolList.Add(item, POOL_CLEARROAD);
                    }
                    else
                    {
                        item = UIPool.Request(POOL_NEXTROAD);
                        this.m_poolList.Add(item, POOL_NEXTROAD);
                    }
                    item.transform.parent = base.gameObject.transform;
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.Lerp(start, end, num3);
                }
            }
        }

        public void DrawStageZone(string backgrondPath, string stageName)
        {
            this.EXT_Background.sprite2D = SpriteResource.Generate(backgrondPath);
            this.EXT_Background.MakePixelPerfect();
            // Sets the background to a fixed 1280 by 720 size after MakePixelPerfect has applied
            // the sprite's native size.
            this.EXT_Background.SetDimensions(0x500, 720);
            this.EXT_Background.transform.localScale = new Vector2(1f, 1f);
            this.EXT_StageZoneName.text = stageName;
        }

        public override void Hide()
        {
            this.ClearStageZone();
            base.gameObject.SetActive(false);
        }

        public override void OnBegin()
        {
            // Only the stage pool gets a setup delegate, because only stage objects need an
            // IntIndex.
            UIPool.Pooling(POOL_STAGE, this.EXT_StagePrefab, new TORROVEL.PrefabPool.Delegate(this.OnSetting), true);
            UIPool.Pooling(POOL_CLEARROAD, this.EXT_RoadPrefab, null, true);
            UIPool.Pooling(POOL_NEXTROAD, this.EXT_NextRoad, null, true);
            this.m_events = base.gameObject.GetComponent<GUICyberworldEvents>();
            // Clearing the table first lets OnBegin run again without Add throwing on keys that
            // are already present.
            this.m_showStage.Clear();
            this.m_showStage.Add(LogicCyberworld.E_StageState.NEW, new Action<GameObject, string, bool, bool>(this.ShowNewStage));
            this.m_showStage.Add(LogicCyberworld.E_StageState.CLEAR, new Action<GameObject, string, bool, bool>(this.ShowClearStage));
            this.m_showStage.Add(LogicCyberworld.E_StageState.BOSS, new Action<GameObject, string, bool, bool>(this.ShowBossStage));
            this.m_showStage.Add(LogicCyberworld.E_StageState.BOSS_CLEAR, new Action<GameObject, string, bool, bool>(this.ShowBossClear));
            this.m_showStage.Add(LogicCyberworld.E_StageState.LOCK_STAGE, new Action<GameObject, string, bool, bool>(this.ShowLockStage));
        }

        public override void OnEnd()
        {
            this.ClearStageZone();
        }

        public override void OnUpdate()
        {
        }

        private void OnSetting(GameObject obj)
        {
            // DrawStage relies on every stage object carrying the IntIndex added here.
            obj.AddComponent<IntIndex>();
        }

        private void ShowBossClear(GameObject stage, string name, bool isDeath, bool isSkill)
        {
            GUIStageList component = stage.GetComponent<GUIStageList>();
            component.NameLabel.text = name;
            component.SetBossClear();
        }

        private void ShowBossStage(GameObject stage, string name, bool isDeath, bool isSkill)
        {
            GUIStageList component = stage.GetComponent<GUIStageList>();
            component.NameLabel.text = name;
            component.SetBossStage();
        }

        private void ShowClearStage(GameObject stage, string name, bool isDeath, bool isSkill)
        {
            GUIStageList component = stage.GetComponent<GUIStageList>();
            component.NameLabel.text = name;
            component.SetStage(isDeath, isSkill);
        }

        private void ShowLockStage(GameObject stage, string name, bool isDeath, bool isSkill)
        {
            GUIStageList component = stage.GetComponent<GUIStageList>();
            component.NameLabel.text = name;
            component.SetLockStage();
        }

        private void ShowNewStage(GameObject stage, string name, bool isDeath, bool isSkill)
        {
            GUIStageList component = stage.GetComponent<GUIStageList>();
            component.NameLabel.text = name;
            component.SetNewStage();
        }

        public override void Show()
        {
            base.gameObject.SetActive(true);
        }
    }
}
