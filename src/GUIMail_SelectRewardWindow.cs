/*
 * Lists the units of one MailSelectReward group as pooled grid entries, shows the stats of a
 * chosen unit, and sends a mail-receive request that carries the picked unit's index. OnBegin
 * registers the entry pool, and UpdateRewardItem then fills the grid from it. SetMailIndex must be
 * called before ClickSelectedReward, since that method looks up the mail by the stored index. The
 * server's reply arrives through the packet event registered in Start and closes the window on
 * success. mRewardItems holds every entry currently on screen until ReturnItems gives them back to
 * the pool.
 */
namespace Game.Lobby 
{
	using UnityEngine;
    using Game.SceneUtility;
    using Share.Packet;
    using System.Collections.Generic;
    using Game.GUI;
    using Game.Network;
    using Share.Packet.StoC;
    using Game.User;
    using Game.Table;
    using Share;
    using Share.Packet.CtoS;
    using Manager = Game.Table.Manager;
    using Mail = Game.User.Mail;
    using TORROVEL;
    using E_ERROR_CODE = Share.E_ErrorCode;
    public class GUIMail_SelectRewardWindow : GameGUIIElement
    {
        public UIGrid EXT_SelectRewardItemGrid;
        public GameObject EXT_SelectRewardItemPrefab;
        public UILabel EXT_DraderexHP_Label;
        public UILabel EXT_DraderexAP_Label;
        public UILabel EXT_DraderexDP_Label;
        public UILabel EXT_DraderexSPD_Label;
        public UILabel EXT_DraderexCRI_Label;
        public UI2DSprite EXT_icon;
        public UILabel EXT_levelText;
        public UILabel EXT_Name;
        public GameObject[] EXT_PropertyList;
        public GameObject[] EXT_NowGradeStar;
        public GameObject EXT_ShowSelectRewardItem;


        /// <summary>
        /// Pooled entry objects currently shown in the grid; each must go back to the pool through
        /// ReturnItems before the list is cleared.
        /// </summary>
        private List<GameObject> mRewardItems = new List<GameObject>();
        /// <summary>
        /// Index of the mail being claimed; it stays 0 until SetMailIndex is called.
        /// </summary>
        private long mMailIndex = 0;
        
        void Start()
        {
            AddPacketReceiveEvent<Share.Packet.StoC.MailReceive>("/Mail/MailReceive", OnMailReceive);
        }

        /// <summary>
        /// Runs when the server answers the request sent by ClickSelectedReward.
        /// </summary>
        void OnMailReceive()
        {
            Share.Packet.StoC.MailReceive Packet = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.MailReceive>("/Mail/MailReceive");

            // A missing packet or any error code leaves the window open, so the player can try
            // again.
            if (Packet == null || Packet.ErrorCode != E_ERROR_CODE.NONE)
            {
                return;
            }

            Hide();
        }

        public override void OnBegin()
        {
            // Registers the entry prefab under the pool key, so the Request calls in
            // UpdateRewardItem can be served.
            UIPool.Pooling(POOL_MAIL_SELECTREWARDITEM, EXT_SelectRewardItemPrefab, null, true);
        }

        public override void OnUpdate()
        {
            
        }

        public override void OnEnd()
        {
            
        }

        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
            // Closing is done by popping the current game logic rather than by hiding the element
            // directly.
            IManager<LogicManager>.Instance.PopGameLogic();
        }

        /// <summary>
        /// Resets the detail panel to zeros and returns all grid entries; array slots that are null
        /// are skipped.
        /// </summary>
        public void Clear()
        {
            ReturnItems();

            SetLabelText( EXT_DraderexHP_Label, "0" );
            SetLabelText( EXT_DraderexAP_Label, "0" );
            SetLabelText( EXT_DraderexDP_Label, "0" );
            SetLabelText( EXT_DraderexSPD_Label, "0" );
            SetLabelText( EXT_DraderexCRI_Label, "0%" );
            SetLabelText( EXT_levelText, "0");
            if ( EXT_icon )
            {
                EXT_icon.sprite2D = null;
            }
            SetLabelText(EXT_Name, string.Empty );

            for( int i = 0; i < EXT_PropertyList.Length; ++i )
            {
                if ( EXT_PropertyList[i] )
                {
                    EXT_PropertyList[i].SetActive( false );
                }
            }

            for ( int i = 0; i < EXT_NowGradeStar.Length; ++i )
            {
                if ( EXT_NowGradeStar[i] )
                {
                    EXT_NowGradeStar[i].SetActive( false );
                }
            }
        }

        /// <summary>
        /// Turns on only the property object at nIndex; an index outside the array leaves every
        /// object off.
        /// </summary>
        public void SetProperty( int nIndex )
        {
            for( int i = 0; i < EXT_PropertyList.Length; ++i )
            {
                if ( i == nIndex )
                {
                    EXT_PropertyList[i].SetActive( true );
                }
                else
                {
                    EXT_PropertyList[i].SetActive( false );
                }
            }
        }

        /// <summary>
        /// Grade is one-based, so grade 3 lights only star index 2; grade 0, or a grade above the
        /// array length, leaves every star off.
        /// </summary>
        void SetGrade( int grade )
        {
            for ( int i = 0; i < EXT_NowGradeStar.Length; ++i )
            {
                if ( grade == i + 1 )
                {
                    EXT_NowGradeStar[i].SetActive( true );
                }
                else
                {
                    EXT_NowGradeStar[i].SetActive(false);
                }
            }
        }

        void ReturnItems()
        {
            for( int i = 0; i < mRewardItems.Count; ++i )
            {
                UIPool.Return( POOL_MAIL_SELECTREWARDITEM, mRewardItems[i] );
            }

            mRewardItems.Clear();
        }

        /// <summary>
        /// Rebuilds the grid with each table row whose GroupIndex matches, one entry per row whose
        /// Unit exists.
        /// </summary>
        public void UpdateRewardItem( int ItemGroupIndex )
        {
            ReturnItems();

            Table table = Manager.GetTable<MailSelectReward>();
            int Cnt = 0;

            foreach( KeyValuePair<long, ITableItem> TalbeItem in table.Elements )
            {
                MailSelectReward item = TalbeItem.Value as MailSelectReward;
                
                if ( item == null )
                    continue;

                if ( item.GroupIndex != ItemGroupIndex )
                    continue;

                GameObject prefab = UIPool.Request( POOL_MAIL_SELECTREWARDITEM );
                GUIMail_SelectRewardDraderexInfo info = prefab.GetComponent<GUIMail_SelectRewardDraderexInfo>();

                Unit unit = Manager.Get<Unit>( item.ProductIndex );
                // Entries without the info component, or whose unit is missing, go straight back
                // to the pool and do not advance Cnt.
                if ( info == null || unit == null )
                {
                    UIPool.Return( POOL_MAIL_SELECTREWARDITEM, prefab );
                    continue;
                }

                Transform tr = prefab.transform;
                if ( tr.parent == null )
                {
                    tr.parent = EXT_SelectRewardItemGrid.transform;
                }

                // Entries are laid out four per row, 170 apart horizontally and 224 apart
                // vertically; for example, Cnt 5 is placed at row 1, column 1, which gives (170,
                // -224).
                float height = ( 224 * ( Cnt / 4 ) );
                float width = ( 170 * ( Cnt % 4 ) );

                tr.localPosition = new Vector3( width, -height, 0f );

                tr.localScale = Vector3.one;

                info.ClearInfo();
                info.SetInfo( unit, item.Value1 );

                ++Cnt;
                mRewardItems.Add( prefab );
            }

            // After the manual placement, the grid is asked to reposition its children right away.
            EXT_SelectRewardItemGrid.repositionNow = true;
            EXT_SelectRewardItemGrid.Reposition();
        }

        /// <summary>
        /// Stats are computed at the unit's MaxLevel, while the Level argument is used only for the
        /// level label.
        /// </summary>
        public void UpdateSelectedItemInfo( int ItemIndex, int Level )
        {
            Unit unit = Manager.Get<Unit>( ItemIndex );
            if ( unit == null )
                return;

            int level = unit.MaxLevel;

            SetLabelText( EXT_DraderexHP_Label, string.Format( "{0}", unit.HP( level ) ) );
            SetLabelText( EXT_DraderexAP_Label, string.Format("{0}", unit.Attack(level) ) );
            SetLabelText( EXT_DraderexDP_Label, string.Format("{0}", unit.Defense(level) ) );
            SetLabelText( EXT_DraderexSPD_Label, string.Format( "{0}", unit.TurnSpeed( level ) ) );
            // Critical is divided by 100 and shown with two decimals; for example, 1550 becomes
            // "15.50%".
            SetLabelText( EXT_DraderexCRI_Label, string.Format( "{0:F2}%", unit.Critical( level ) / 100.0f ) );
            SetLabelText( EXT_levelText, string.Format( "{0}", Level ) );
            EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite( unit.FaceName );
            SetLabelText( EXT_Name, GameText.GetText( unit.NameStringIndex ) );

            EXT_icon.gameObject.SetActive( true );
            SetProperty( (int)unit.UnitProperty );
            SetGrade( (int)unit.EvGrade );
        }

        /// <summary>
        /// Clears the selection state on every entry that has the info component.
        /// </summary>
        public void ClearSelect()
        {
            for( int i = 0; i < mRewardItems.Count; ++i )
            {
                GameObject prefab = mRewardItems[ i ];
                GUIMail_SelectRewardDraderexInfo item = prefab.GetComponent<GUIMail_SelectRewardDraderexInfo>();

                if ( item == null )
                    continue;

                item.ClearSelect();
            }
        }

        /// <summary>
        /// Sends a claim for the stored mail using the first selected entry's item index.
        /// </summary>
        public void ClickSelectedReward()
        {
            int SelectItemIndex = 0;
            for( int i = 0; i < mRewardItems.Count; ++i )
            {
                GameObject go = mRewardItems[i];
                GUIMail_SelectRewardDraderexInfo info = go.GetComponent<GUIMail_SelectRewardDraderexInfo>();

                if ( info == null )
                    continue;

                if ( false == info.IsSelect() )
                    continue;

                SelectItemIndex = info.GetItemIndex();
                break;
            }

            // An index of 0 is treated as nothing selected, so a message box is shown and no
            // request is sent.
            if ( SelectItemIndex == 0 )
            {
                MessageBox.ShowOK( GameText.GetText( 210 ) );
                return;
            }

            Mail mail = IManager<UserManager>.Instance.Get<Mail>();
            MailData data = mail.GetData(mMailIndex);
            // Nothing is sent if the mail is not found, or if its type is anything other than 41.
            if ( data == null )
                return;

            if ( data.MailType != 41 )
            {
                return;
            }

            Share.Packet.CtoS.MailReceive packet
                = new Share.Packet.CtoS.MailReceive( mMailIndex );

            packet.ItemIndex = SelectItemIndex;
            // The reply is handled by OnMailReceive, which closes the window.
            SingleMonoBehaviour<Http>.Instance.Send( packet );
        }

        /// <summary>
        /// Must be called before ClickSelectedReward.
        /// </summary>
        public void SetMailIndex( long MailIndex )
        {
            mMailIndex = MailIndex;
        }
    }
}
