/*
 * A reusable cell of the inventory list that shows either a DRADEREX unit or any other item, with
 * SetInfo choosing the path by item type. A unit gets its level, power-up, one grade star, one
 * property icon and, for Infinity teams, an HP bar with a shadow when HP is used up; other items
 * get only a resized icon and name. Several paths drive the shared EXT_onSelect marker:
 * SelectMultiCheck, OnSelectItem, OffSelectItem and the DecompSelect and SellSelect setters, which
 * also notify their callbacks with the stored item. Team labels are set separately, and ClearInfo
 * resets flags and markers so the cell can show another item.
 */
using UnityEngine;
using System;

namespace Game.Lobby
{
    // 보관함 UI 오브젝트들
    public class GUIItemInfo : InfiniteObjectInfo
    {
        // 보관함에서 선택됨 표시
        public UISprite EXT_onSelect;
        // 아이템들의 이미지
        public UI2DSprite EXT_icon;
        //레벨
        public UILabel EXT_levelText;
        // 대기 아이템 선택됨 표시
        public UISprite EXT_Ready;
        // 이름
        public UILabel EXT_Name;
        // 레벨 보임
        public GameObject EXT_Level;

        public GameObject EXT_PowerUpBack; // 파워업
        public UILabel EXT_PowerUpText;

        /// <summary>
        /// One object per property value: SetProperty activates the entry whose position equals the
        /// property's integer value.
        /// </summary>
        public GameObject[] EXT_PropertyList;	// 속성

        //리더 표기
        public GameObject EXT_LeaderMark;

        // 그림자
        public GameObject EXT_Sharedow;

        public GameObject[] EXT_TeamSprite; // 팀  
        public GameObject[] EXT_InfinityTeamSprite;// 인피니티 팀

        /// <summary>
        /// One star object per evolution grade, where position i stands for grade i+1.
        /// </summary>
        public GameObject[] EXT_NowGradeStar;
		
		public GameObject EXT_LockIcon;

        protected long			m_id;		//고유 ID
		protected int			m_index;	//인덱스
		protected int			m_level;	//레벨

		//보관함 목록에서 선택됨 상태
		protected bool		m_select;
		//판매 또는 합성
		protected bool      m_decompSelect;
        protected bool      m_SellSelect;

        protected bool		m_data;		//데이터가 있는지
		protected bool		m_shadow;	//그림자 상태인지
		
		private Share.E_DraderexState m_lockState;
		
		/// <summary>
		/// Spacing between grade stars, set in Awake to the first star's width times
		/// EXT_StarClipSize. A width of 40 with 0.4 gives 16, and the value stays 0 when there are
		/// no stars.
		/// </summary>
		private float m_starSpace;
        public UISlider EXT_InfinityHPBar;

        public float EXT_StarClipSize = 0.4f;

		public long ID					{ get { return m_id; } }
		public int  Index				{ get { return m_index; } }	
		public int	Level               { get { return m_level; } }
		public Share.E_Type Type		{ get; set; }

        /// <summary>
        /// Both callbacks fire on every assignment to their property, even when the value does not
        /// change, and receive the new flag and m_myItem.
        /// </summary>
        public OnClicklSelectDelegate OnClickSellSelectFunc;
        public OnClicklSelectDelegate OnClickDecompSelectFunc;

        /// <summary>
        /// Set by SetInfo and not cleared by ClearInfo, so a callback fired after clearing still
        /// receives the last item shown.
        /// </summary>
        private Game.User.IItem m_myItem;
        public bool DecompSelect
        {
            get { return m_decompSelect; }
            // The setter stores the flag, notifies the callback and then shows or hides
            // EXT_onSelect. DecompSelect and SellSelect share that marker, so setting either one
            // to false hides it even while the other is still true.
            set
            {
                m_decompSelect = value;
                if (OnClickDecompSelectFunc != null)
                    OnClickDecompSelectFunc(value, this.m_myItem);

                if (EXT_onSelect != null)
                    EXT_onSelect.gameObject.SetActive(value);
            }
        }

        public bool SellSelect
        {
            get { return m_SellSelect; }
            set
            {
                m_SellSelect = value;
                if (OnClickSellSelectFunc != null)
                    OnClickSellSelectFunc(value, this.m_myItem);

                if (EXT_onSelect != null)
                    this.EXT_onSelect.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// With no grade stars, this returns before hiding the HP bar. SetDraderexInfo hides the
        /// bar again on every fill anyway.
        /// </summary>
        void Awake()
        {
            if (EXT_NowGradeStar == null || EXT_NowGradeStar.Length == 0) //디지몬 등급을 체크하는 별이 없으면
            {
                return;
            }
            UISprite tempSprite = EXT_NowGradeStar[0].GetComponent<UISprite>();
            m_starSpace = (float)tempSprite.width * EXT_StarClipSize;

            if (null != EXT_InfinityHPBar)
            {
                EXT_InfinityHPBar.gameObject.SetActive(false);
            }
        }

		//데이터가 있는지
		public bool IsData
		{
			get
			{
				return m_data;
			}
		}

		//선택상태
        public bool IsSelect
        {
            get { return m_select; }
        }

        /// <summary>
        /// Only records the selected state for IsSelect and does not change any visuals.
        /// </summary>
        public void SetReady()
        {
            m_select = true;
        }

        public void SetReady(bool isReady)
        {
            m_select = isReady;
        }

        public void SelectMultiCheck(bool isCheck)
        {
            if (isCheck == true)
                OnSelectItem();
            else
                OffSelectItem();
        }

        public void SetMultiCheckCount(int count)
        {
        }

        public bool IsShadow
        {
            get { return m_shadow; }
        }

        /// <summary>
        /// EXT_LockIcon is used without a check, so it must be assigned, and it is shown only for
        /// the LOCK state. The cell stores the item for the selection callbacks before choosing the
        /// unit or generic path.
        /// </summary>
        public void SetInfo(Game.User.IItem item, eTeamUseType type)
        {
            m_myItem = item;
            m_data = true;
            Type = item.Type;

            m_lockState = item.LockState;

            if (m_lockState == Share.E_DraderexState.LOCK)
                EXT_LockIcon.gameObject.SetActive(true);
            else
                EXT_LockIcon.gameObject.SetActive(false);

            if (Type == Share.E_Type.DRADEREX)
            {
                SetDraderexInfo(item, type);
            }
            else
            {
                SetItemInfo(item);
            }
        }

        /// <summary>
        /// The item must be a DraderexItem, because its fields are read without a null check after
        /// the cast.
        /// </summary>
        private void SetDraderexInfo(Game.User.IItem item, eTeamUseType type)
        {
            Game.User.DraderexItem draderexItem = item as Game.User.DraderexItem;

            if (EXT_icon)
            {
                EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(item.Type, item.Index());
                EXT_icon.transform.localScale = Vector3.one;
            }

            OnLevel(); // 레벨을 보이게 한다.

            if (EXT_levelText)
            {
                EXT_levelText.text = draderexItem.Level.ToString();
            }

            if (EXT_PowerUpText)
            {
                // A PowerUp of 0 hides the badge and blanks its text, while a PowerUp of 2 shows
                // "2".
                EXT_PowerUpText.text = draderexItem.PowerUp == 0 ? string.Empty : string.Format("{0}", draderexItem.PowerUp);
            }

            if (EXT_PowerUpBack)
            {
                EXT_PowerUpBack.SetActive(draderexItem.PowerUp == 0 ? false : true);
            }



            m_id = draderexItem.ID;
            m_index = draderexItem.Data.Index;
            m_level = draderexItem.Level;

            // The shadow starts hidden, and only the Infinity path below turns it on, when the
            // unit has no HP left.
            if (EXT_Sharedow != null)
                EXT_Sharedow.gameObject.SetActive(false);

            if (EXT_Name)
            {
                EXT_Name.text = Game.SceneUtility.ItemText.GetName(Share.E_Type.DRADEREX, draderexItem.Data.Index);
            }

            if (null != EXT_InfinityHPBar)
            {
                EXT_InfinityHPBar.gameObject.SetActive(false);
            }

            // On this path EXT_InfinityHPBar and EXT_Sharedow must be assigned. The bar value is
            // the accumulated-damage figure for this item's ID, converted to a ratio, and a value
            // of 0 or below shows the shadow.
            if (type == eTeamUseType.TS_INFINITY)
            {
                EXT_InfinityHPBar.gameObject.SetActive(true);
                Game.User.InfinityTownInfo townInfo = IManager<UserManager>.Instance.Get<Game.User.InfinityTownInfo>();
                int hpValue = townInfo.GetInfinityAccDamageRatio(item.ID);
                EXT_InfinityHPBar.value = Game.User.InfinityTownInfo.ConvertInfinityNormalHPToRatio(hpValue);
                if (EXT_InfinityHPBar.value <= 0f)
                {
                    EXT_Sharedow.gameObject.SetActive(true);
                }
            }

            // Only the star matching EvGrade is lit: EvGrade 3 turns on index 2 and hides the
            // rest. A grade of 0 or one beyond the array leaves every star off.
            for (int gradeIndex = 0; gradeIndex < EXT_NowGradeStar.Length; gradeIndex++)
            {
                if (gradeIndex+1 == (int)draderexItem.Data.EvGrade)
                {
                    EXT_NowGradeStar[gradeIndex].SetActive(true);
                }
                else
                {
                    EXT_NowGradeStar[gradeIndex].SetActive(false);
                }
            }
            

            SetProperty((int)draderexItem.Data.UnitProperty);
        }

        /// <summary>
        /// Non-unit items get a fixed 104x104 icon at a fixed local position. The level widget,
        /// level value, power-up and stars are not changed here.
        /// </summary>
        private void SetItemInfo(Game.User.IItem item)
        {
            m_id = item.ID;
            m_index = item.Index();

            if (EXT_icon != null)
            {
                EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(item.Type, item.Index());
                EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(item.Type, item.Index());
                EXT_icon.width = 104;
                EXT_icon.height = 104;
                EXT_icon.transform.localScale = Vector3.one;
                EXT_icon.transform.localPosition = new Vector3(-9.9f, 34.8f, 1.0f);
            }

            if (EXT_Name)
            {
                EXT_Name.text = Game.SceneUtility.ItemText.GetName(item.Type, item.Index());
            }
        }

        /// <summary>
        /// Lights exactly one entry: nIndex 2 shows the third object, and an index outside the list
        /// hides them all.
        /// </summary>
        public void SetProperty(int nIndex)
        {
            for (int index = 0; index < EXT_PropertyList.Length; index++)
            {
                if (nIndex == index)
                {
                    EXT_PropertyList[index].SetActive(true);
                }
                else
                {
                    EXT_PropertyList[index].SetActive(false);
                }
            }
        }

        //보관함 목록에서 선택된 상태 보이게
        public void OnSelectItem()
        {
            if (EXT_onSelect)
            {
                EXT_onSelect.gameObject.SetActive(true);
            }
        }
        //보관함 목록에서 선택된 상태 끄기
        public void OffSelectItem()
        {
            if (EXT_onSelect)
            {
                EXT_onSelect.gameObject.SetActive(false);
            }
        }

        protected void OnLevel()
        {
            if (EXT_Level)
            {
                EXT_Level.SetActive(true);
            }
        }

        private void OffLevel()
        {
            if (EXT_Level)
            {
                EXT_Level.SetActive(false);
            }
        }

        public void SetActiveLeaderMark(bool isActive)
        {
            if (EXT_LeaderMark)
            {
                EXT_LeaderMark.SetActive(isActive);
            }
        }

        /// <summary>
        /// Both this method and the LockState setter only store the value. EXT_LockIcon is
        /// refreshed only by SetInfo.
        /// </summary>
        public void SetLockState(Share.E_DraderexState state)
		{
			m_lockState = state;
		}
		
		public Share.E_DraderexState LockState
		{
			get
			{
				return m_lockState;
			}
			set
			{
				m_lockState = value;
			}
		}
        /// <summary>
        /// teamNum is 1-based, so teamNum 2 lights index 1 of whichever array matches the use type,
        /// and 0 lights none. Both arrays are hidden first, so at most one label shows across them.
        /// EXT_InfinityTeamSprite must be assigned whenever EXT_TeamSprite is.
        /// </summary>
        public void SetTeamLaber(eTeamUseType type, int teamNum)
        {
            if (EXT_TeamSprite == null)
            {
                return;
            }

            for (int i = 0; i < EXT_TeamSprite.Length; i++)
            {
                EXT_TeamSprite[i].SetActive(false);
            }
            for (int i = 0; i < EXT_InfinityTeamSprite.Length; i++)
            {
                EXT_InfinityTeamSprite[i].SetActive(false);
            }
            if (type == eTeamUseType.TS_INFINITY)
            {
                for (int i = 0; i < EXT_InfinityTeamSprite.Length; i++)
                {
                    if (i + 1 == teamNum)
                    {
                        EXT_InfinityTeamSprite[i].SetActive(true);
                    }
                    else
                    {
                        EXT_InfinityTeamSprite[i].SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < EXT_TeamSprite.Length; i++)
                {
                    if (i + 1 == teamNum)
                    {
                        EXT_TeamSprite[i].SetActive(true);
                    }
                    else
                    {
                        EXT_TeamSprite[i].SetActive(false);
                    }
                }
            }
            

          
        }

        // 데이터 지우기
        public virtual void ClearInfo()
        {
            if (EXT_icon)
            {
                EXT_icon.sprite2D = null;
            }

            if (EXT_Name)
            {
                EXT_Name.text = string.Empty;
            }

            m_decompSelect = false;
            m_select = false;
            m_data = false;
            m_shadow = false;

            m_lockState = Share.E_DraderexState.NONE;
            m_SellSelect = false;
			
            OffSelectItem();
            OffLevel();
            ActiveOffStar();
            SetActiveLeaderMark(false);
            ClearTeamLaber();
        }

        /// <summary>
        /// Lays grade stars out from a start x supplied by DraderexGrade, each one m_starSpace
        /// further right. With start s and spacing 16, grade 3 places stars at s, s+16 and s+32.
        /// grade must not exceed the number of stars.
        /// </summary>
        private void SetGrade(int grade)
        {
            float startXPos = DraderexGrade.GetGradeStarStartPositionX(m_starSpace, grade);

            if (EXT_NowGradeStar == null)
            {
                return;
            }

            for (int i = 0; i < grade; i++)
            {
                float newXPos = startXPos + ((float)i * m_starSpace);
                EXT_NowGradeStar[i].SetActive(true);
                DraderexGrade.SetGradeStarPositionX(EXT_NowGradeStar[i], newXPos);
            }
        }

        private void ActiveOffStar()
        {
            if (EXT_NowGradeStar == null)
            {
                return;
            }

            for (int i = 0; i < EXT_NowGradeStar.Length; i++)
            {
                EXT_NowGradeStar[i].SetActive(false);
            }
        }

        public void ClearTeamLaber()
        {
            if (EXT_TeamSprite == null)
            {
                return;
            }

            for (int i = 0; i < EXT_TeamSprite.Length; i++)
            {
                EXT_TeamSprite[i].SetActive(false);
            }
            for (int i = 0; i < EXT_InfinityTeamSprite.Length; i++)
            {
                EXT_InfinityTeamSprite[i].SetActive(false);
            }
        }

        void Update()
        {

        }

        /// <summary>
        /// select is the new flag value, and item is the item the cell was last filled with.
        /// </summary>
        public delegate void OnClicklSelectDelegate(bool select, Game.User.IItem item);
    }
}
