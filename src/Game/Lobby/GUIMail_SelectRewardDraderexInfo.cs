/*
 * Displays one selectable unit in the mail reward choice list. SetInfo copies a table unit's icon,
 * level, name, property marker and grade star into the widgets, and stores the unit's index and
 * level. OnClickSelect passes those two values to LogicMailSelectReward and marks this entry as
 * chosen. ClearInfo and ClearSelect undo that state.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class GUIMail_SelectRewardDraderexInfo : MonoBehaviour
	{
		public UI2DSprite EXT_icon;
		public UILabel EXT_levelText;
		public UILabel EXT_Name;
		public GameObject[] EXT_PropertyList;
		public GameObject[] EXT_NowGradeStar;
		public GameObject EXT_SelectBg;
		bool m_bSelect = false;
		
		int m_ItemIndex = 0;
		int m_Level = 1;

		void Awake()
		{

		}	
		
		public int GetItemIndex()
		{
			return m_ItemIndex;
		}

		public bool IsSelect()
		{
			return m_bSelect;
		}

		public bool SetInfo(Game.Table.Unit Unit, int Level )
		{
			if( null == Unit )
				return false;

			EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(Unit.FaceName);
			EXT_levelText.text = string.Format("{0}", Level);
			EXT_Name.text = GameText.GetText(Unit.NameStringIndex);
			SetProperty( (int) Unit.UnitProperty );
			EXT_icon.gameObject.SetActive(true);

			SetGrade((int)Unit.EvGrade);
			if(EXT_SelectBg)
			{
				EXT_SelectBg.SetActive(false);
			}

			m_Level = Level;
			m_ItemIndex = Unit.Index; 
			return true;
		}

		/// <summary>
		/// Only the marker at position nIndex stays active, so an index outside the array hides
		/// them all.
		/// </summary>
		public void SetProperty(int nIndex)
		{
			for(int i = 0; i < EXT_PropertyList.Length; i++)
			{
				if(i == nIndex)
				{
					EXT_PropertyList[i].SetActive(true);
				}
				else
				{
					EXT_PropertyList[i].SetActive(false);
				}
			}			
		}
		public void ClearInfo()
		{
			if(EXT_icon)
			{
				EXT_icon.sprite2D = null;
			}

			if(EXT_Name)
			{
				EXT_Name.text = string.Empty;
			}

			EXT_levelText.text = string.Empty;

			for(int i = 0; i < EXT_PropertyList.Length; i++)
			{
				EXT_PropertyList[i].SetActive(false);
			}

			for(int i = 0; i < EXT_NowGradeStar.Length; i++)
			{
				EXT_NowGradeStar[i].SetActive(false);
			}

			if(EXT_SelectBg)
			{
				EXT_SelectBg.SetActive(false);
			}

			// These match the field defaults, so a cleared entry reports item index 0 and level 1.
			m_Level = 1;
			m_ItemIndex = 0;
			m_bSelect = false;
		}
		void SetGrade( int grade )
		{			
			// Only star grade-1 is shown and the lower ones are hidden, while stars past grade
			// keep their state; for example, grade 3 hides 0 and 1 and shows 2.
			for(int i = 0; i < grade; i++)
            {
				if(grade == i+1)
				{
					EXT_NowGradeStar[i].gameObject.SetActive(true);
				}
				else
				{
					EXT_NowGradeStar[i].gameObject.SetActive(false);
				}				
			}
		}

		void Update()
		{
		}

		public void ClearSelect()
		{
			if(EXT_SelectBg)
			{
				EXT_SelectBg.gameObject.SetActive(false);
			}

			m_bSelect = false;
		}
		public void OnClickSelect()
		{
			// Other entries are not deselected here.
			LogicMailSelectReward SelectReward = LogicManager.Instance.Get2<LogicMailSelectReward>();			
			SelectReward.SelectDraderexInfo(m_ItemIndex, m_Level);

			if(EXT_SelectBg)
			{
				EXT_SelectBg.gameObject.SetActive(true);
			}
			
			m_bSelect = true;			
		}
		
	}
}
