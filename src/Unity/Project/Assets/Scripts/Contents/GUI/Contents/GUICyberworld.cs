/*
 * Builds and shows a world map screen from a pooled background, one pooled section image and one
 * pooled button per section, and panels that Show and Hide switch together. OnBegin registers the
 * two pools and fetches the click handler component, so it must run before AddSection. Every
 * section and button taken from a pool is recorded in two lists, and ClearWorld returns them to
 * the pools on OnEnd and OnDestroy. AddSection keeps only the most recently added button marked as
 * new and moves earlier ones back to the ordinary click handler.
 */
using System.Collections.Generic;

using UnityEngine;

using Game.GUI;
using Game.SceneUtility;
using Game.User;
using Game.Table;

namespace Game.Lobby
{

    public class GUICyberworld : GameGUIIElement
    {
        /// <summary>
        /// Uniform X/Y scale applied to both the background and each section image; Z stays 1.
        /// </summary>
        private const float BACKGROUND_SCALE = 1.26f;

        public GameObject EXT_ButtonPanel;
        public GameObject EXT_SectionPanel;
        public GameObject EXT_DifficultPanel;
        public GameObject EXT_SectionPrefab;
        public GameObject EXT_StagePrefab;
        public GameObject EXT_StageRoadPrefab;
        public GameObject EXT_SectionButtonPrefab;

        public GameObject EXT_DifficultButtonRoot;
        public UIButton[] EXT_UIDIfficultButtonList;
        public UILabel[] EXT_UIDIfficultLabelList;
        public UILabel EXT_UIDIfficultLabel;

        public GameObject EXT_MoveWorld;

        public UILabel EXT_ZoneTitle;

        private int m_worldIndex;

        private Dictionary<int, GameObject> m_stageList = new Dictionary<int, GameObject>();

        private GUICyberworldEvents m_events;

        /// <summary>
        /// Button of the last section added; AddSection downgrades it when the next section
        /// arrives.
        /// </summary>
        private GUISelection m_currentSelection;

        /// <summary>
        /// Background object, requested once and reused by later SetBackground calls; it is not in
        /// m_ClearSectionList, so ClearWorld leaves it in place.
        /// </summary>
        private GameObject m_WorldMap;

        private List<GameObject> m_ClearSectionList = new List<GameObject>();

        private List<GameObject> m_ClearButtonList = new List<GameObject>();

        public override void Show()
        {
            EXT_SectionPanel.SetActive(true);
            EXT_ButtonPanel.SetActive(true);
            EXT_DifficultPanel.SetActive(true);

            User.Information info = IManager<UserManager>.Instance.Get<Information>();       
            // The move-world control appears only when user information exists and its ClearMaps
            // already contains the key from GameInt.GetInt(63).
            if (info != null && info.ClearMaps.ContainsKey(GameInt.GetInt(63)))
            {
                EXT_MoveWorld.SetActive(true);
            }
            else
            {
                EXT_MoveWorld.SetActive(false);
            }
        }

        public override void Hide()
        {
            EXT_SectionPanel.SetActive(false);
            EXT_ButtonPanel.SetActive(false);
            EXT_DifficultPanel.SetActive(false);
            EXT_MoveWorld.SetActive(false);
        }

        public void ShowDifficultButton()
        {
            EXT_DifficultPanel.SetActive(true);
        }

        public bool IsWorld()
        {
            // activeInHierarchy is false after Hide and also when any parent is inactive.
            return EXT_SectionPanel.activeInHierarchy;
        }

        public override void OnBegin()
        {
            // OnSetting is passed as the setup callback for both pools, giving pooled objects the
            // IntIndex component that AddSection later fills.
            UIPool.Pooling(POOL_SECTION, EXT_SectionPrefab, OnSetting, true);
            UIPool.Pooling(POOL_SECTION_BUTTON, EXT_SectionButtonPrefab, OnSetting, true);

            m_events = MyObject.GetComponent<GUICyberworldEvents>();
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
            ClearWorld();
        }

        private void OnDestroy()
        {
            ClearWorld();
        }
         
        public void SetBackground(string worldName,string path)
        {
            EXT_ZoneTitle.text = worldName;

            Sprite sprite = SpriteResource.Generate(path);

            if (null == m_WorldMap)
            {
                m_WorldMap = UIPool.Request(POOL_SECTION);    
            }
                        
            // Reparenting and resetting position and scale on every call keeps the background
            // correct after any earlier change to it.
            m_WorldMap.transform.parent = EXT_SectionPanel.transform;
            m_WorldMap.transform.localPosition = Vector3.zero;
            m_WorldMap.transform.localScale = new Vector3(BACKGROUND_SCALE, BACKGROUND_SCALE, 1.0f);

            UI2DSprite stageSprite = m_WorldMap.GetComponent<UI2DSprite>();
            stageSprite.sprite2D = sprite;
        }

        public void AddSection(int sectionIndex, string path, Vector2 position,
            Vector2 buttonPosition, bool isNew, int StrIndex, Vector2 StrPosition)
        {
            Sprite sprite = SpriteResource.CreateMaterialSprite(path);

            GameObject goSection = UIPool.Request(POOL_SECTION);
            
            // Tracked so ClearWorld can hand it back to the pool.
            m_ClearSectionList.Add(goSection);

            goSection.transform.parent = EXT_SectionPanel.transform;
            goSection.transform.localPosition = position;

            UI2DSprite stageSprite = goSection.GetComponent<UI2DSprite>();
            stageSprite.sprite2D = sprite;
            stageSprite.depth = 1;
            stageSprite.material = SpriteResource.CreateMaterial(path);
            stageSprite.MakePixelPerfect();
            goSection.transform.localScale = new Vector3(BACKGROUND_SCALE, BACKGROUND_SCALE, 1.0f);

            Transform objectTrans = goSection.transform.FindChild("Label");
            if( objectTrans )
            {
                UILabel label = objectTrans.GetComponent<UILabel>();
                label.text = GameText.GetText(StrIndex);
                label.transform.localPosition = StrPosition;
                label.gameObject.SetActive(true);
            }

            GameObject goButton = UIPool.Request(POOL_SECTION_BUTTON);

            m_ClearButtonList.Add(goButton);

            // The previous newest button loses its new-zone marker and animator and switches to
            // the ordinary section click handler; after three calls, for example, only the third
            // button uses OnClickNewSectionButton.
            if (null != m_currentSelection)
            {
                m_currentSelection.EXT_NewZone.gameObject.SetActive(false);
                m_currentSelection.EXT_Animator.gameObject.SetActive(false);
    
                UIButton currentButton = m_currentSelection.GetComponent<UIButton>();
                // Clearing first keeps pooled buttons from piling up handlers from earlier use.
                currentButton.onClick.Clear();
                currentButton.onClick.Add(new EventDelegate(m_events.OnClickSectionButton));
            }

            m_currentSelection = goButton.GetComponent<GUISelection>();
            m_currentSelection.EXT_NewZone.gameObject.SetActive(true);
            m_currentSelection.EXT_Animator.gameObject.SetActive(true);

            goButton.transform.parent = EXT_ButtonPanel.transform;
            goButton.transform.localPosition = buttonPosition;
            goButton.transform.localScale = Vector3.one;

            IntIndex index = goButton.GetComponent<IntIndex>();
            index.Index = sectionIndex;

            UIButton button = m_currentSelection.GetComponent<UIButton>();
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(m_events.OnClickNewSectionButton));
        }
        
        public void ClearWorld()
        {
            foreach (GameObject go in m_ClearSectionList)
            {
                UIPool.Return(POOL_SECTION, go);
            }

            foreach (GameObject go in m_ClearButtonList)
            {
                UIPool.Return(POOL_SECTION_BUTTON, go);
            }

            // The lists are emptied after returning, so a second call finds nothing to return.
            m_ClearSectionList.Clear();
            m_ClearButtonList.Clear();
        }

        public void SetSuddenlyEventButton(bool isShow)
        {
        }

        public void ShowNetworkInEffect()
        {
        }

        private void OnSetting(GameObject obj)
        {
            // Gives a pooled section or section button the IntIndex component that AddSection
            // writes the section number into.
            obj.AddComponent<IntIndex>();
        }
    }
}
