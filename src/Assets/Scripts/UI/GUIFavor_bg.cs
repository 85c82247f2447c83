/*
 * Drives the favor panel for a draderex unit. Refresh is the main entry point. It reloads the
 * favor grid, resets scrolling and turns the unit's love points into a level, a gauge fill and a
 * percent. It then lights that many favor hall icons and fills the detail block with name,
 * property, level and experience. The point, level and gauge rate are cached in fields. Show
 * redraws the hall icons from the cached level, so they reflect the last Refresh. The count labels
 * read the grid's entry count on demand.
 */
namespace Game.Lobby
{
    using Game.SceneUtility;
    using Game.GUI;
    using Game.Table;
    using Game.User;
    using UnityEngine;
    using Manager = Game.Table.Manager;

    public class GUIFavor_bg : GameGUIIElement
    {
        public GameObject EXT_UIFavor_bg;
        public GameObject EXT_UIFavor_Grid;        
        public UISprite EXT_FavorGauge;
        public GameObject EXT_FavorMax;
        public UILabel EXT_FavorLevel;
        public UILabel EXT_FavorPercent;
        public UISprite[] EXT_FavorHall;

        /// <summary>
        /// Cached by GetPointAndLevel and read by Refresh and SetLoveHall. They stay at zero until
        /// the first Refresh.
        /// </summary>
        int     m_nFavorPoint;
        int     m_nFavorLevel;
        float   m_fFavorGaugeRate;

        public UILabel      EXT_UnitName;
        public UILabel      EXT_UnitLevel;
        public UILabel      EXT_UnitEXPLabel;
        public UILabel      EXT_UnitPropertyLabel;
        public UISprite     EXT_UnitEXPBar;
        public UITexture    EXT_UNitPropertyIcon;
        public Texture2D[]  EXT_UnitPropertyList;

        public GameObject[] EXT_DecompBtns;

        public UIScrollView EXT_ScrollView;
        public UILabel      EXT_Count;
        public UILabel      EXT_SelectCount;

        public override void Show()
        {
            gameObject.transform.localPosition = Vector3.zero;
                EXT_UIFavor_bg.gameObject.SetActive(true);
                EXT_FavorGauge.gameObject.SetActive(true);
                EXT_FavorLevel.gameObject.SetActive(true);

                Game.User.Inventory inventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
                DraderexItem draderex = inventory.GetItem(Share.E_Type.DRADEREX, inventory.GetCurrentDraderexID()) as DraderexItem;

                SetLoveHall();
        }

        public override void Hide()
        {
            EXT_UIFavor_bg.gameObject.SetActive(false);
            EXT_FavorGauge.gameObject.SetActive(false);
            EXT_FavorLevel.gameObject.SetActive(false);
            EXT_FavorPercent.gameObject.SetActive(false);
        }


        /// <summary>
        /// Formats as "[selected/total]", for example 3 selected of 10 grid entries gives "[3/10]".
        /// </summary>
        public void SetSelectedItemCount( int selectCount )
        {
            EXT_SelectCount.gameObject.SetActive(true);
            EXT_SelectCount.text    = "[" + selectCount.ToString() + "/" + GetGridListCount().ToString() + "]";
        }

        /// <summary>
        /// Formats as "[grid entries/inventory count]", with the grid count first.
        /// </summary>
        public void SetCountLabel(int invenCount)
        {
            EXT_Count.text          = "[" + GetGridListCount().ToString() + "/" + invenCount.ToString() + "]";
        }

        public override void OnBegin()
        {
            // The panel starts hidden until Show activates it.
            EXT_UIFavor_bg.SetActive(false);
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Each 100 points is one whole level, and the display adds one level up to max_level,
        /// which is 4, or 5 once the unit has a power-up. The gauge shows the remainder within the
        /// current 100. For example, 250 points with no power-up gives level 3 and a 0.5 gauge. At
        /// exactly 400 points the level stays 4, and the remainder 0 would show an empty gauge. It
        /// is forced to full because the raw level already equals the cap.
        /// </summary>
        public void GetPointAndLevel( DraderexItem digiItem )
        {
            m_nFavorPoint       = digiItem.LovePoint;
            m_nFavorLevel       = ( m_nFavorPoint / 100 );

            //최대레벨 계산
            int before = m_nFavorLevel;
            int max_level   = 4;

            if ( digiItem.PowerUp > 0 )
                max_level = 5;
            
            if ( m_nFavorLevel < max_level )
                m_nFavorLevel++;

            m_fFavorGaugeRate   = ( m_nFavorPoint % 100 ) * 0.01f;

            if ( max_level == before && 0.0f == m_fFavorGaugeRate )
                m_fFavorGaugeRate  = 1.0f;
        }

        public int GetGridListCount()
        {
            // Returns 0 when the grid object has no GUIFavorGrid component, so the count labels
            // and the decomposition buttons then act as for an empty list.
            GUIFavorGrid gridObj  = EXT_UIFavor_Grid.GetComponent<GUIFavorGrid>();

            if (null == gridObj)
                return 0;

            return gridObj.GetListCount();
        }

        public void SetLoveHall()
        {
	        // All icons are hidden first, so a lower level than before does not leave stale icons
	        // lit.
	        for ( int i = 0 ; i < EXT_FavorHall.Length ; i++ )
	        {
		        EXT_FavorHall[i].gameObject.SetActive(false);
	        }

	        // Lights the first m_nFavorLevel icons. The break keeps a level above the number of
	        // icons from indexing past the array.
	        for( int i = 0 ; i < m_nFavorLevel ; ++i)
	        {
                if (i >= EXT_FavorHall.Length)
                    break;

                EXT_FavorHall[i].gameObject.SetActive(true);
	        }
        }

        public void Refresh(DraderexItem digiItem)
        {
            GUIFavorGrid gridObj  = EXT_UIFavor_Grid.GetComponent<GUIFavorGrid>();
            // The grid is refreshed before GetGridListCount is read near the end of this method,
            // so the decomposition buttons follow the updated list.
            gridObj.RefreshList();
            
            EXT_ScrollView.ResetPosition();
            EXT_ScrollView.SetDragAmount( 0.0f ,0.0f , false );
            
            GetPointAndLevel( digiItem );
            EXT_FavorGauge.fillAmount       = m_fFavorGaugeRate;

	        EXT_FavorLevel.text             = m_nFavorLevel.ToString();

            // Reaching LovePointMax swaps the percent label for the max marker. Otherwise the
            // percent is the raw remainder, for example 250 points shows "50%".
            if ( m_nFavorPoint >= digiItem.LovePointMax )
            {
                EXT_FavorMax.SetActive(true);
                EXT_FavorPercent.gameObject.SetActive(false);
            }
            else
            {
                EXT_FavorMax.SetActive(false);
                EXT_FavorPercent.gameObject.SetActive(true);
                float test = (m_nFavorPoint % 100);
                EXT_FavorPercent.text   = test.ToString() + "%";
            }

            SetLoveHall();

            //상세정보 쪽 갱신
            LogicDraderexDetailInformation   logicDraderexDetail  = IManager<LogicManager>.Instance.Get2<LogicDraderexDetailInformation>();
            DraderexItem selectDraderexItem                       = logicDraderexDetail.GetSelectDraderex();

            if (null == selectDraderexItem)
                return ;

            Unit draderex                    = selectDraderexItem.Data;
            
            EXT_UnitName.text               = GameText.GetText(draderex.NameStringIndex);
            EXT_UnitPropertyLabel.text      = GetPropertyName(draderex.UnitProperty);

            // The property enum's integer value indexes the icon array. A value past the array
            // clears the icon instead of throwing.
            if ( EXT_UnitPropertyList.Length > ( (int)draderex.UnitProperty ))
                EXT_UNitPropertyIcon.mainTexture    = EXT_UnitPropertyList[ (int)draderex.UnitProperty ];
            else
                EXT_UNitPropertyIcon.mainTexture    = null;

            var unitLevel = Manager.Get<UnitLevel>(digiItem.Data.LevelGroup, digiItem.Level);
            // A missing level row also ends the method early, so the EXP display and the
            // decomposition buttons keep their previous state.
            if (unitLevel == null)
                return;
            
            EXT_UnitLevel.text              = digiItem.Level.ToString();

            // The fraction of experience toward the next level, for example 30 of 120 gives 0.25.
            // The bar is set to that value and the label to "25%". At or above MaxLevel, the label
            // is replaced by a fixed text entry.
            float exp                       = ( (float)digiItem.Experience / (float)unitLevel.NextEXP );
            EXT_UnitEXPBar.fillAmount       = exp ;

            int expGage                     = (int)( exp * 100 );

            EXT_UnitEXPLabel.text           = expGage.ToString() + "%";

            if ( digiItem.Level >= digiItem.MaxLevel )
            {
                EXT_UnitEXPLabel.text       = GameText.GetText(709);
            }

            // The decomposition buttons are shown only when the grid has at least one entry.
            if ( GetGridListCount() == 0 )
            {
                for (int i = 0; i < EXT_DecompBtns.Length; i++)
                {
                    EXT_DecompBtns[i].SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < EXT_DecompBtns.Length; i++)
                {
                    EXT_DecompBtns[i].SetActive(true);
                }
            }
        }

        public string GetPropertyName( E_UnitProperty property )
        {
            // Any property outside these four cases yields an empty string.
            switch ( property )
            {
                case E_UnitProperty.NONE:
                    return GameText.GetText(237);
                case E_UnitProperty.VACCINE:
                    return GameText.GetText(238);
                case E_UnitProperty.VIRUS:
                    return GameText.GetText(240);
                case E_UnitProperty.DATA:
                    return GameText.GetText(239);                    
            }

            return string.Empty;
        }

    }
}
