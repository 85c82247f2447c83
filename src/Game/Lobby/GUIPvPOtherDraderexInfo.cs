/*
 * Shows another player's unit for PvP. SetInfo looks the unit up in the table by index, then fills
 * the icon, level, name, property marker, grade star and leader mark. When the lookup finds no
 * unit, it returns false and changes nothing. ClearInfo blanks the text and sprite and hides every
 * marker.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class GUIPvPOtherDraderexInfo : MonoBehaviour
	{
		public UI2DSprite EXT_icon;
		public UILabel EXT_levelText;
		public UILabel EXT_Name;
		public GameObject[] EXT_PropertyList;
		public GameObject   EXT_LeaderMark;
		public GameObject[] EXT_NowGradeStar;

		void Awake()
		{

		}	

		public bool SetInfo(int DraderexIndex, int Level, bool IsLeader)
		{
			Table.Unit _unit = Table.Manager.Get<Table.Unit>( new int[]{ DraderexIndex } );
			if(_unit == null)
				return false;
			
			EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(_unit.FaceName);
			EXT_levelText.text = string.Format("{0}", Level);
			EXT_Name.text = GameText.GetText(_unit.NameStringIndex);
			SetProperty( (int) _unit.UnitProperty );
			EXT_icon.gameObject.SetActive(true);

			SetGrade((int)_unit.EvGrade);
			if(IsLeader)
			{
				EXT_LeaderMark.SetActive(true);
			}
			else
			{
				EXT_LeaderMark.SetActive(false);
			}

			return true;
		}

		void SetDraderexInfo(User.IItem item)
		{
		}

		/// <summary>
		/// Exactly one marker, the one at nIndex, ends up active, and an out-of-range value leaves
		/// them all hidden.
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

			EXT_LeaderMark.SetActive(false);

			for(int i = 0; i < EXT_PropertyList.Length; i++)
			{
				EXT_PropertyList[i].SetActive(false);
			}

			for(int i = 0; i < EXT_NowGradeStar.Length; i++)
			{
				EXT_NowGradeStar[i].SetActive(false);
			}			
		}
		void SetGrade( int grade )
		{			
			// The loop runs only up to grade and shows the star at grade-1; grade 2 hides star 0
			// and shows star 1, and grade 0 changes nothing.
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
	}
}
