/*
 * Runs the lobby compose screen for the inventory's current draderex item. It keeps pending
 * experience and money, turns them into gauge fill, percent text and before/after stat previews on
 * the GUICompose view, and enables or disables the compose button. OnBegin must fetch the GUI
 * element and the RenderCompose renderer before any other method touches them. ShowEffect hides
 * the GUI and starts an animation. OnUpdate then counts time and calls HideEffect after three
 * seconds, which restores the GUI and opens the detail information screen once the item is at max
 * level.
 */
using UnityEngine;
using Global;
using Share;
using Game.Lobby;
using Game.Message;
using Game.Table;
using Game.User;
using Game.User.Protocol;

namespace Game.Lobby
{
	public class LogicCompose : GameLogicIElement
	{
		public LogicCompose()
		{
			MyLogicState = LogicState.Compose;
		}

		#region 데이터
		public GUICompose uiCompose 
		{ 
			get { return m_uiCompose; } 
			set { m_uiCompose = value; } 
		}



		/// <summary>
		/// Read by IsCompose: the compose button is enabled only while this is above zero.
		/// </summary>
		public int	ComposeCount { get; set; }
		/// <summary>
		/// Total experience the item would have after composing; Show and ResetValue reload it from
		/// the item, ResultUpdate overwrites it.
		/// </summary>
		public int	Exp	{ get; set; }
		public int	Money { get; set; }
		/// <summary>
		/// True from ShowEffect until HideEffect; while set, OnUpdate advances the effect timer.
		/// </summary>
		public bool IsEffectShow() { return m_IsEffectShow; }
		private GUICompose		 m_uiCompose;
		private RenderCompose    m_render;
		
		/// <summary>
		/// Sprite put into every material slot when ResetValue or ResultUpdate clears the slots.
		/// </summary>
		public Sprite NullSprite
		{
			get { return m_nullSprite;}
			set { m_nullSprite = value; }
		}
		private Sprite m_nullSprite;
		#endregion


		#region 함수
		/// <summary>
		/// Levels the pending Exp would gain, capped so Level plus this never exceeds MaxLevel;
		/// written only by GetNextExp and read by SetPercentGauge and ShowInfoFrame.
		/// </summary>
		private int m_nNextLevel;
		private bool m_IsEffectShow = false;
		private float m_CurEffectTime = 0f;
		/// <summary>
		/// Seconds the compose effect stays up before OnUpdate calls HideEffect.
		/// </summary>
		private float m_MaxEffectTime = 3.0f;

		public bool GetArrayCheckByIndex( string strIndex )
		{
			return m_uiCompose.GetArrayCheckByIndex( strIndex );
		}

		/// <summary>
		/// Before OnBegin has fetched the GUI, this reports COMPOSEBTN_STATE_DRADEREX.
		/// </summary>
		public E_Btn_ComposeState GetBtnState()
		{
			if (m_uiCompose == null)
				return E_Btn_ComposeState.COMPOSEBTN_STATE_DRADEREX;

			return m_uiCompose.BtnState;
		}

		public void ShowBtnView( int tabIndex )
		{
			m_uiCompose.ShowBtnView( tabIndex );
		}

		/// <summary>
		/// Returns progress as 100 per level gained plus the percent into the next level, and sets
		/// m_nNextLevel as a side effect. Returns 0 if there is no inventory or no current
		/// draderex.
		/// </summary>
		public float GetNextExp()
		{
			Game.User.Inventory cInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			if( cInventory == null )
				return 0f;

			Game.User.DraderexItem tDraderexItem = cInventory.GetItem( Share.E_Type.DRADEREX, cInventory.GetCurrentDraderexID() ) as DraderexItem;
			if( tDraderexItem == null ) return 0f;

			Game.Table.UnitLevel tTable = Game.Table.Manager.Get<Game.Table.UnitLevel>( new int[]{ tDraderexItem.Data.LevelGroup, tDraderexItem.Level } );
			float nowExp = ( float )Exp;
	
			float nextExp = 0;
			float rPercent = 0;
			float LeftExp = 0;
			int count = 0;

			nextExp = tTable.NextEXP;

			// Adds the NextEXP of each following level until the running threshold reaches Exp.
			// Example: Exp 250, NextEXP 100 at the current level and 200 at the next. The first
			// pass sets LeftExp 150, count 1 and the threshold to 300, and the loop stops.
			while( nextExp < ( float )nowExp )
			{
				LeftExp = ( float )nowExp - nextExp;
				count++;
				tTable = Game.Table.Manager.Get<Game.Table.UnitLevel>( new int[]{ tDraderexItem.Data.LevelGroup, tDraderexItem.Level + count } );
				nextExp += tTable.NextEXP;
			}

			// Continuing the example, 150 / 200 * 100 = 75, so the result is 1 * 100 + 75 = 175.
			// If Exp never passed the first threshold, the percent is Exp over the current level's
			// NextEXP, so Exp equal to NextEXP gives 100 with count 0.
			if( LeftExp > 0 )
			{
				nextExp = ( LeftExp / ( float )tTable.NextEXP ) * 100;
			}
			else
				nextExp = ( nowExp / ( float )tTable.NextEXP ) * 100;

			rPercent = ( float )count * 100 + nextExp;
			m_nNextLevel = count;

			if( m_nNextLevel + tDraderexItem.Level >= tDraderexItem.MaxLevel )
			{
				m_nNextLevel = tDraderexItem.MaxLevel - tDraderexItem.Level;
			}

			return rPercent;
		}

		/// <summary>
		/// GAUGE_ALLVIEW recomputes progress from Exp through GetNextExp. GAUGE_ONLYGREEN shows
		/// only Exp divided by the given fNextExp.
		/// </summary>
		public void SetPercentGauge( E_GaugeMode mode , float fNextExp )
		{
			if( mode == E_GaugeMode.GAUGE_ALLVIEW )
			{
				float fexp = GetNextExp();
				int iexp = (int)fexp;

				Game.User.Inventory cInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
				if( cInventory == null ) return;

				Game.User.DraderexItem tDraderexItem = cInventory.GetItem( Share.E_Type.DRADEREX, cInventory.GetCurrentDraderexID() ) as DraderexItem;
				if( tDraderexItem == null ) return;

				int level = tDraderexItem.Level + m_nNextLevel;

				// At the level cap the label shows whole levels only. Example: Level 9, MaxLevel
				// 10 and a progress of 175 display 100%.
				if( level >= tDraderexItem.MaxLevel )
					iexp = ( tDraderexItem.MaxLevel - tDraderexItem.Level ) * 100;

				m_uiCompose.EXT_ComposeMoney.text = Money.ToString();
				m_uiCompose.EXT_GaugePercent_Label.text = iexp.ToString() + "%";

				// Above 100 at least one level is gained, so gauge 0 is full and gauge 1 holds the
				// remainder (175 fills it to 0.75). Otherwise gauge 0 is hidden and gauges 1 and 2
				// are both shown.
				if( fexp > 100 )
				{
					m_uiCompose.EXT_Gauge_Array[0].fillAmount = 1;
					m_uiCompose.EXT_Gauge_Array[0].gameObject.SetActive( true );
					fexp -= 100;
					m_uiCompose.EXT_Gauge_Array[1].fillAmount = fexp / 100;
					m_uiCompose.EXT_Gauge_Array[1].gameObject.SetActive( true );
					m_uiCompose.EXT_Gauge_Array[2].gameObject.SetActive( false );
				}
				else
				{
					m_uiCompose.EXT_Gauge_Array[0].gameObject.SetActive( false );
					m_uiCompose.EXT_Gauge_Array[1].fillAmount = fexp / 100;
					m_uiCompose.EXT_Gauge_Array[1].gameObject.SetActive( true );
					m_uiCompose.EXT_Gauge_Array[2].gameObject.SetActive( true );
				}

				ShowInfoFrame( true );
			}
			else if( mode == E_GaugeMode.GAUGE_ONLYGREEN )
			{
				float fNowEXP = ( float )Exp;
				// Example: Exp 50 against a NextEXP of 200 gives a fill of 0.25 and a label of
				// 25%.
				float fPercent = fNowEXP / fNextExp;
				int iexp = ( int )( fPercent * 100 );

				m_uiCompose.EXT_GaugePercent_Label.text = iexp.ToString() + "%";

				m_uiCompose.EXT_Gauge_Array[2].fillAmount = fPercent;
				m_uiCompose.EXT_Gauge_Array[2].gameObject.SetActive( true );
				m_uiCompose.EXT_Gauge_Array[0].gameObject.SetActive( false );
				m_uiCompose.EXT_Gauge_Array[1].gameObject.SetActive( false );

				ShowInfoFrame( false );
			}
		}

		/// <summary>
		/// Writes the stats in index pairs: the even index holds the current value and the odd
		/// index holds the value after m_nNextLevel levels (base plus per-level gain times levels).
		/// bShow toggles only the projected values, arrows and next-level text, so it relies on
		/// m_nNextLevel from the last GetNextExp.
		/// </summary>
		public void ShowInfoFrame( bool bShow )
		{
			Game.User.Inventory cInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			if( cInventory == null ) return;

			Game.User.DraderexItem tDraderexItem = cInventory.GetItem( Share.E_Type.DRADEREX, cInventory.GetCurrentDraderexID() ) as DraderexItem;
			if( tDraderexItem == null ) return;

			int attack		= tDraderexItem.Attack + tDraderexItem.Data.LevelPerAttack * m_nNextLevel;
			int defence		= tDraderexItem.Defense + tDraderexItem.Data.LevelPerDefense * m_nNextLevel;
			int TurnSpeed	= ( int )tDraderexItem.TurnSpeed + tDraderexItem.Data.LevelPerTurnSpeed * m_nNextLevel;
			int HP			= tDraderexItem.HP + tDraderexItem.Data.LevelPerHP * m_nNextLevel;

			int level		= tDraderexItem.Level + m_nNextLevel;
			if( level >= tDraderexItem.MaxLevel )
				level = tDraderexItem.MaxLevel;

			m_uiCompose.EXT_Info_NextLevel.text = level.ToString();
			m_uiCompose.EXT_Info_NextLevel.gameObject.SetActive( bShow );
			m_uiCompose.EXT_Info_Arrow.gameObject.SetActive( bShow );

			m_uiCompose.EXT_InfoFrame_Array[0].text = tDraderexItem.Attack.ToString();
			m_uiCompose.EXT_InfoFrame_Array[1].text = attack.ToString();
			m_uiCompose.EXT_InfoFrame_Array[1].gameObject.SetActive( bShow );
			m_uiCompose.EXT_InfoArrow_Array[0].gameObject.SetActive( bShow );

			m_uiCompose.EXT_InfoFrame_Array[2].text = tDraderexItem.Defense.ToString();
			m_uiCompose.EXT_InfoFrame_Array[3].text = defence.ToString();
			m_uiCompose.EXT_InfoFrame_Array[3].gameObject.SetActive( bShow );
			m_uiCompose.EXT_InfoArrow_Array[1].gameObject.SetActive( bShow );

			m_uiCompose.EXT_InfoFrame_Array[4].text = tDraderexItem.TurnSpeed.ToString();
			m_uiCompose.EXT_InfoFrame_Array[5].text = TurnSpeed.ToString();
			m_uiCompose.EXT_InfoFrame_Array[5].gameObject.SetActive( bShow );
			m_uiCompose.EXT_InfoArrow_Array[2].gameObject.SetActive( bShow );

			m_uiCompose.EXT_InfoFrame_Array[6].text = tDraderexItem.HP.ToString();
			m_uiCompose.EXT_InfoFrame_Array[7].text = HP.ToString();
			m_uiCompose.EXT_InfoFrame_Array[7].gameObject.SetActive( bShow );
			m_uiCompose.EXT_InfoArrow_Array[3].gameObject.SetActive( bShow );
		}

		/// <summary>
		/// Without a renderer this returns before setting the flag, so OnUpdate never ends an
		/// effect that did not start.
		/// </summary>
		public void ShowEffect( string path, string aniName )
		{
			if( m_render == null ) return;

			m_render.Show( aniName, null );
			m_render.ShowDraderex( path );

			m_IsEffectShow = true;
			m_uiCompose.Hide();

		}
		
		/// <summary>
		/// Resets the timer so the next ShowEffect runs its full three seconds.
		/// </summary>
		public void HideEffect()
		{
			Information cInfo = IManager<UserManager>.Instance.Get<Game.User.Information>();
			if( cInfo.TutorialStep != Const_Tutorial.TUTORIAL_STEP.TUTORIAL_END )
			{
			    TutorialFunctions.ComposeEnd();
			}

			m_uiCompose.Show();
			m_render.Hide();
			m_IsEffectShow = false;
			m_CurEffectTime = 0;

			Game.User.Inventory inven = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			Game.User.DraderexItem tDraderexItem = inven.GetItem( Share.E_Type.DRADEREX, inven.GetCurrentDraderexID() ) as DraderexItem;
			if( tDraderexItem == null ) return;

			// At max level nothing more can be composed, so the screen closes, the item's detail
			// information is pushed and the values are cleared.
			if( tDraderexItem.Level >= tDraderexItem.MaxLevel )
			{
				Hide();
				LogicDraderexDetailInformation.PushDraderexDetailInformation( tDraderexItem );
				ResetValue();
			}
		}

		/// <summary>
		/// ChangeBtnSprite and IsCompose both set EXT_ComposeBtn.isEnabled; IsCompose runs last, so
		/// its ComposeCount test decides the state left here.
		/// </summary>
		public void Show()
		{
			m_uiCompose.Show();
			ChangeBtnSprite();
			IsCompose();

			Game.User.Inventory cInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			if( cInventory == null ) return;

			Game.User.DraderexItem tDraderexItem = cInventory.GetItem( Share.E_Type.DRADEREX, cInventory.GetCurrentDraderexID() ) as DraderexItem;
			if( tDraderexItem == null ) return;

			Exp = tDraderexItem.Experience;
			m_uiCompose.RefreshList();
		}

		public void Hide()
		{
			m_render.Hide();
			m_uiCompose.Hide();
		}
		#endregion

		#region 상속 함수
		public override void	OnBegin()
		{
			// Both references are taken before Show, because Show and every later method use them
			// directly.
			m_uiCompose	= GetGUIElement<GUICompose>( -1, string.Empty );
			m_render = RenderManager.Get<RenderCompose>();

			Show();
			// Runs after Show so the material slots start empty and Money starts at zero.
			ResetValue();
		}

		public void RefreshList()
		{
			m_uiCompose.RefreshList();
		}


		public override void	OnUpdate()
		{
			if( false == m_IsEffectShow )
				return;

			// Adds frame time only while an effect is showing.
			m_CurEffectTime += Time.deltaTime;

			if( m_CurEffectTime >= m_MaxEffectTime )
				HideEffect();
		}

		public override void	OnEnd()
		{
			m_render.Hide();
			RemoveGUIElement();
		}

		/// <summary>
		/// Exp is set before SetPercentGauge because GAUGE_ONLYGREEN reads it, and the divisor is
		/// the NextEXP of the given level nLevel.
		/// </summary>
		public void ResultUpdate( int nLevel, int nExp )
		{
			Game.User.Inventory cInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			if( cInventory == null ) return;

			Game.User.DraderexItem tDraderexItem = cInventory.GetItem( Share.E_Type.DRADEREX, cInventory.GetCurrentDraderexID() ) as DraderexItem;
			if( tDraderexItem == null ) return;

			Exp = nExp;

			Game.Table.UnitLevel tTable = Game.Table.Manager.Get<Game.Table.UnitLevel>( new int[]{ tDraderexItem.Data.LevelGroup, nLevel } );
			SetPercentGauge( E_GaugeMode.GAUGE_ONLYGREEN , tTable.NextEXP );

			for( int i = 0, endi = m_uiCompose.EXT_Mat_Array.Length; i < endi; ++i )
			{
				UI2DSprite uisprite = m_uiCompose.EXT_Mat_Array[ i ];
				// Each slot's count label is a direct child named Index_Label_ followed by the
				// one-based slot number.
				UILabel uiLabel = GetChildObj( m_uiCompose.EXT_MatGameObject_Array[ i ], "Index_Label_" + ( i + 1 ) ).GetComponent< UILabel >();

				uisprite.sprite2D = NullSprite;
				uiLabel.text = 0.ToString();

				m_uiCompose.SetArrayCheck( i, false, 0.ToString() );
			}

			m_uiCompose.EXT_Info_CurrentLevel.text = nLevel.ToString();

			m_uiCompose.EXT_ComposeMoney.text = "0";
			m_uiCompose.EXT_Gauge_Label.text = nLevel.ToString();
			IsCompose();
			m_uiCompose.Hide();
		}

		public void IsCompose()
		{
			if( ComposeCount <= 0 )
				m_uiCompose.EXT_ComposeBtn.isEnabled = false;
			else
				m_uiCompose.EXT_ComposeBtn.isEnabled = true;
				
		}

		/// <summary>
		/// Disables the button when the user's money is not above the pending Money, so equal
		/// amounts also disable it, or when the item is already at max level.
		/// </summary>
		public void ChangeBtnSprite()
		{
			Information info = IManager<UserManager>.Instance.GetInformation();

			Game.User.Inventory cInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			Game.User.DraderexItem tDraderexItem = cInventory.GetItem( Share.E_Type.DRADEREX, cInventory.GetCurrentDraderexID() ) as DraderexItem;
			if( tDraderexItem == null ) return;

			bool bCheck = false;
			if( info.Money <= Money )
				bCheck = true;
			else if( tDraderexItem.Level >= tDraderexItem.MaxLevel )
				bCheck = true;

			if( true == bCheck )
				m_uiCompose.EXT_ComposeBtn.isEnabled = false;
			else
				m_uiCompose.EXT_ComposeBtn.isEnabled = true;

		}

		/// <summary>
		/// Clears each slot's check flag, sprite and count label, sets Money to zero and reloads
		/// Exp from the item; nothing changes when the inventory or item is missing.
		/// </summary>
		public void ResetValue()
		{
			Game.User.Inventory cInventory = IManager<UserManager>.Instance.Get<Game.User.Inventory>();
			if( cInventory == null ) return;

			Game.User.DraderexItem tDraderexItem = cInventory.GetItem( Share.E_Type.DRADEREX, cInventory.GetCurrentDraderexID() ) as DraderexItem;
			if( tDraderexItem == null ) return;

			Exp = tDraderexItem.Experience;
			Money = 0;
			uiCompose.EXT_ComposeMoney.text = "0";

			for( int i = 0, endi = uiCompose.EXT_Mat_Array.Length; i < endi; ++i )
			{
				UI2DSprite uisprite = uiCompose.EXT_Mat_Array[ i ];
				UILabel uiLabel = GetChildObj( uiCompose.EXT_MatGameObject_Array[ i ], "Index_Label_" + ( i + 1 ) ).GetComponent< UILabel >();

				uiCompose.SetArrayCheck( i, false, 0.ToString() );
				uisprite.sprite2D = NullSprite;
				uiLabel.text = 0.ToString();
			}
		}

		/// <summary>
		/// Toggles the object's CheckLabel between "0" and "1". Returns true only when it newly
		/// selects and passes the parsed index to SetComposeList; deselecting, or finding every
		/// slot already checked, returns false.
		/// </summary>
		public bool CheckSelect( GameObject Obj, string text )
		{
			bool ret = false;

			int count = uiCompose.EXT_Mat_Array.Length;
			UILabel objLabel = GetChildObj( Obj, "CheckLabel" ).GetComponent< UILabel >();
			if( objLabel == null )
				return false;

			if( objLabel.text == 0.ToString() )
			{
				bool bCheck = true;
				for( int i = 0; i < count; ++i )
				{
					bool IsCheck = uiCompose.GetArrayCheck( i );
					if( false == IsCheck )
					{
						bCheck = false;
						break;
					}
				}

				if( true == bCheck )
					return false;

				objLabel.text = 1.ToString();
				// int.Parse throws FormatException unless text is an integer string.
				uiCompose.SetComposeList( int.Parse( text ) );
				ret = true;
			}
			else
				objLabel.text = 0.ToString();

			return ret;
		}

		/// <summary>
		/// Searches only direct children and returns the first whose name matches exactly, or null
		/// when none does.
		/// </summary>
		GameObject GetChildObj( GameObject source, string strName )
		{
			GameObject objRetValue = null;

			for( int i = 0; i < source.transform.childCount; ++i )
			{
				Transform objChild = source.transform.GetChild( i );
				if( objChild.name == strName )
				{
					objRetValue = objChild.gameObject;
					break;
				}
			}

			return objRetValue;
		}
		#endregion
    }
}
