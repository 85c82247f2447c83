/*
 * Fills one status panel for a DRADEREX unit from one of three sources: an owned item (SetInfo or
 * SetDraderexInfo), a table row previewed at level 1 (SetDraderexData), or an evolution material
 * (SetMaterial). Each path first calls SetUIActive(true), which swaps the empty placeholder for
 * the status root. It then writes the icon, name, stats and grade text, and records the id, index
 * and level that the read-only properties expose. ClearInfo reverses this by blanking the texts,
 * hiding the type, property and grade widgets, showing the placeholder again and dropping the
 * m_data flag. Most widget references are tested before use, so optional widgets may be left
 * unassigned.
 */
using UnityEngine;

namespace Game.Lobby
{
	// 선택된 디지몬 상태 창 내에서 보이는 스탯 정보
	public class GUIDraderexStatus : MonoBehaviour
	{
		public UI2DSprite EXT_icon;			// 아이콘	
		public UILabel EXT_levelText;
		public UILabel EXT_Name;			// 디지몬 이름
		public UILabel EXT_Atk;
		public UILabel EXT_Def;
		public UILabel EXT_Spd;
		public UILabel EXT_Hp;
        public UILabel EXT_UnitGrade;
		public UI2DSprite EXT_UnitType;
        public UI2DSprite EXT_UnitProperty;

        public UnityEngine.GameObject EXT_StatusUI;
        public UnityEngine.GameObject EXT_EmptyText; // 빈 디지
		public UnityEngine.GameObject EXT_Checked;	// 체크 표시 	

        public UnityEngine.GameObject EXT_PowerUpBack; // 파워업
        public UILabel EXT_PowerUpText;

		/// <summary>
		/// SetDraderexInfo copies this from the owned item. SetDraderexData sets it to 0 because a
		/// table preview has no owned instance.
		/// </summary>
		protected long			m_id;		//고유 ID
		protected int			m_index;	//인덱스
		protected int			m_level;	//레벨

		protected bool	m_select;
		protected bool	m_data;
		protected bool	m_shadow;

		public long ID { get { return m_id; } }
		public int Index { get { return m_index; } }
		public int Level { get { return m_level; } }
		public Share.E_Type Type { get; set; }

		void Awake()
		{
		}

		/// <summary>
		/// Set to true only by SetInfo and set to false by ClearInfo. SetDraderexData and
		/// SetMaterial fill the panel without touching it.
		/// </summary>
		public bool IsData
		{
			get
			{
				return m_data;
			}
		}

		// 디지몬으로 지정하고 UI 아이콘 셋팅
		public void SetInfo( Game.User.IItem item )
		{
			m_data = true;
			Type = item.Type;

			// m_data and Type are recorded for every item type, but only a DRADEREX item fills the
			// widgets. Any other type leaves them showing whatever they held before.
			if ( Type == Share.E_Type.DRADEREX )
			{
				SetDraderexInfo( item );
				SetUIActive(true);
			}
		}

		public void SetCheck(bool isCheck)
		{
			// Unlike the other widgets, EXT_Checked is used without a check, so it must be
			// assigned before SetCheck is called.
			EXT_Checked.SetActive(isCheck);
		}

		/// <summary>
		/// Keeps the placeholder and the status root mutually exclusive: true shows the stats and
		/// hides the empty text, and false does the opposite. Either object may be missing.
		/// </summary>
		void SetUIActive(bool isTrue)
		{
			if (EXT_EmptyText)
			{
				EXT_EmptyText.SetActive(!isTrue);
			}

			if (EXT_StatusUI)
			{
				EXT_StatusUI.SetActive(isTrue);
			}
		}

		/// <summary>
		/// Previews a unit straight from its table row as if it were level 1. The level label is
		/// fixed to "1", and every stat comes from the row's level-based functions called with 1.
		/// </summary>
		public void SetDraderexData( Game.Table.Unit data )
		{
			SetUIActive(true);

			if (EXT_icon)
			{
				EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(Share.E_Type.DRADEREX, data.Index);
				EXT_icon.transform.localScale = Vector3.one;			
			}

			if (EXT_levelText)
			{
				EXT_levelText.text = "1";
			}

			m_id = 0;
			m_index = data.Index;
			m_level = 1;

			if (EXT_Name)
			{
				// 디지몬 이름 번역
				EXT_Name.text = Game.SceneUtility.ItemText.GetName(Share.E_Type.DRADEREX, data.Index);
			}

			if (EXT_Atk)
			{
				// 디지몬 공격력
				EXT_Atk.text = data.Attack(1).ToString();
			}

			if (EXT_Def)
			{
				// 디지몬 방어력
				EXT_Def.text = data.Defense(1).ToString();
			}

			if (EXT_Spd)
			{
				// 디지몬 속도
				EXT_Spd.text = data.TurnSpeed(1).ToString();
			}

			if (EXT_Hp)
			{
				// 디지몬 HP
				EXT_Hp.text = data.HP(1).ToString();
			}
			// Only the text is cleared here. Whether EXT_UnitGrade is visible is decided by
			// SetMaterial, which activates it, and ClearInfo, which hides it.
			if (EXT_UnitGrade)
			{
				EXT_UnitGrade.text = string.Empty;
			}
			
			SettingType(data.UnitType);
			SettingProperty(data.UnitProperty);
		}

		/// <summary>
		/// A -1 in matterIndex or matterRank means that part is absent, and the two blocks run
		/// independently. Example with matterIndex 5 and matterRank 3: unit 5's name and level-1
		/// stats are written first. The rank block then nulls the icon, sets m_index to 0 and shows
		/// the text for index 3 in the grade label.
		/// </summary>
		public void SetMaterial(EvolutionMatter matter)
		{
			SetUIActive(true);
			if(matter.matterIndex != -1)
			{
				m_index = matter.matterIndex;

				Game.Table.Unit unit = Game.Table.Manager.Get<Game.Table.Unit>(m_index);

				if (EXT_icon)
				{
					EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(Share.E_Type.DRADEREX, unit.Index);
					// The gray tint marks a material slot. SetDraderexInfo sets the color back to
					// white when the panel later shows an owned unit.
					EXT_icon.color = Color.gray;
					EXT_icon.transform.localScale = Vector3.one;
				}

				if (EXT_Name)
				{
					// 디지몬 이름 번역
					EXT_Name.text = Game.SceneUtility.ItemText.GetName(Share.E_Type.DRADEREX, unit.Index);
				}

				if (EXT_Atk)
				{
					// 디지몬 공격력
					EXT_Atk.text = unit.Attack(1).ToString();
				}

				if (EXT_Def)
				{
					// 디지몬 방어력
					EXT_Def.text = unit.Defense(1).ToString();
				}

				if (EXT_Spd)
				{
					// 디지몬 속도
					EXT_Spd.text = unit.TurnSpeed(1).ToString();
				}

				if (EXT_Hp)
				{
					// 디지몬 HP
					EXT_Hp.text = unit.HP(1).ToString();
				}
				if (EXT_UnitGrade)
				{
					EXT_UnitGrade.text = string.Empty;
				}

				SettingType(unit.UnitType);
                SettingProperty(unit.UnitProperty);
			}

			if(matter.matterRank != -1)
			{
				m_index = 0;
				if (EXT_icon)
				{
					EXT_icon.sprite2D = null;
				}

				if (EXT_UnitGrade)
				{
					EXT_UnitGrade.gameObject.SetActive(true);
					// matterRank is used directly as a GameText string index.
					EXT_UnitGrade.text = GameText.GetText(matter.matterRank);
				}
			}
		}

		/// <summary>
		/// Shows an owned unit with the stats the item reports at its own level, unlike
		/// SetDraderexData, which always uses level 1.
		/// </summary>
		public void SetDraderexInfo (Game.User.IItem item)
		{
			SetUIActive(true);

			// The fields below are read without a null check, so the item passed in must be a
			// DraderexItem.
			Game.User.DraderexItem draderexItem = item as Game.User.DraderexItem;

			if (EXT_icon)
			{
				EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(item.Type, item.Index());
				EXT_icon.color = Color.white;
				EXT_icon.transform.localScale = Vector3.one;
			}

			if (EXT_levelText)
			{
				EXT_levelText.text = draderexItem.Level.ToString();
			}

			m_id = draderexItem.ID;
			m_index = draderexItem.Data.Index;
			m_level = draderexItem.Level;

			if (EXT_Name)
			{
				// 디지몬 이름 번역
				EXT_Name.text = Game.SceneUtility.ItemText.GetName(Share.E_Type.DRADEREX, draderexItem.Data.Index);
			}

			if (EXT_Atk)
			{
				// 디지몬 공격력
				EXT_Atk.text = draderexItem.Attack.ToString();
			}

			if (EXT_Def)
			{
				// 디지몬 방어력
				EXT_Def.text = draderexItem.Defense.ToString();
			}

			if (EXT_Spd)
			{
				// 디지몬 속도
				EXT_Spd.text = draderexItem.TurnSpeed.ToString();
			}

			if (EXT_Hp)
			{
				// 디지몬 HP
				EXT_Hp.text = draderexItem.HP.ToString();
			}
			if (EXT_UnitGrade)
			{
				EXT_UnitGrade.text = string.Empty;
			}

            if (EXT_PowerUpText)
            {
                // A PowerUp of 0 blanks the text and hides its backing, while PowerUp 3 shows "3"
                // with the backing visible.
                EXT_PowerUpText.text = draderexItem.PowerUp == 0 ? string.Empty : string.Format("{0}",draderexItem.PowerUp);
            }

            if (EXT_PowerUpBack)
            {
                EXT_PowerUpBack.SetActive(draderexItem.PowerUp == 0 ? false : true);
            }

			SettingType(draderexItem.Data.UnitType);
			SettingProperty(draderexItem.Data.UnitProperty);
		}

		void SettingType(E_UnitType type)
		{
			bool isActive = false;
			if (EXT_UnitType)
			{
				EXT_UnitType.gameObject.SetActive(isActive);
			}
		}

		void SettingProperty(E_UnitProperty property)
		{
			bool IsActive = true;
			if (EXT_UnitProperty)
			{
				EXT_UnitProperty.gameObject.SetActive(IsActive);
			}
		}

		/// <summary>
		/// ID, Index and Level keep their last values after clearing, so callers should check
		/// IsData first. The power-up widgets and the icon color are also left as they were.
		/// </summary>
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

			if (EXT_levelText)
			{
				EXT_levelText.text = string.Empty;
			}
			
			if (EXT_UnitType)
			{
				EXT_UnitType.gameObject.SetActive(false);
			}

            if (EXT_UnitProperty)
            {
                EXT_UnitProperty.gameObject.SetActive(false);
            }
			if (EXT_UnitGrade)
			{
				EXT_UnitGrade.gameObject.SetActive(false);
			}
			SetUIActive(false);
		
			m_select = false;
			m_data = false;
			m_shadow = false;
		}
	}
}
