/*
 * Mail list screen that scrolls over LogicMail's CurrentMailList using a small set of pooled item
 * views. Awake registers the item pool and pre-creates five views under the grid. The scroll base
 * then calls InitObject to bind a mail entry to a view by its data position, and RefreshMailList
 * resets the item count after the list changes. The selected tab decides how SetEmptyMessage shows
 * the receive buttons, and OnEnd returns the views to the pool.
 */
namespace Game.Lobby
{
    using UnityEngine;
    using Share.Packet.StoC;
    using System.Collections.Generic;
    using Game.User;
    using Share.Packet.CtoS;
    using Game.Network;
    using System.Linq;
    using Game.SceneUtility;
    using TORROVEL;

    public class GUIMail : InfiniteScrollViewMono<GUIMailInfo>
    {
        /// <summary>
        /// Number of item views pre-created by InitCreate.
        /// </summary>
        private const int MAX_COUNT = 5;

        public UIGrid EXT_parent;
        public UIScrollView EXT_scroll;
        public UILabel EXT_ListCount;
        public GameObject EXT_prefab;
        public GameObject EXT_EmptyMessage;
        public GameObject EXT_AllReceiveButton;
        public GameObject EXT_DisableReceiveButton;
        public GameObject[] EXT_Tab;
        public UILabel[] EXT_TabText;
        public GameObject[] EXT_TabSelectIcon;
        public GameObject[] EXT_ExcMarkList;

        private E_MailType SelectedTab;


        private Dictionary<long, GameObject> m_mailList = new Dictionary<long, GameObject>();

        public GUIMail()
        {
            GUIOffSet = new Vector3( 0f, 0f, 0f );
        }

        public void Awake()
        {
            // The pool must be registered before InitCreate, because InitCreate requests views
            // under the same MAILITEM_ID.
            UIPool.Pooling( MAILITEM_ID, EXT_prefab, OnMailItemSetting, true );

            AwakeInfinite();
            
            InitCreate();
        }

        void InitCreate()
        {
            for(int i = 0; i < MAX_COUNT; ++i )
            {
                GameObject obj = UIPool.Request( MAILITEM_ID );
                // Each view is parented to the grid with unit scale, zero position and the grid's
                // layer, so it renders together with the grid.
                obj.transform.parent = EXT_parent.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                GameUtil.SetGameObjectLayer( obj, EXT_parent.gameObject.layer );
            }
        }
        

        protected override GUIMailInfo InitObject(GameObject obj, int datapos)
        {
            GUIMailInfo guiobj = base.InitObject(obj, datapos);

            if(null == guiobj)
                return null;

            LogicMail logicmail = MyLoic as LogicMail;
            List<MailData> maillist = logicmail.CurrentMailList;

            // Positions past the end of the list get no data: with 3 mails, datapos 3 returns
            // null.
            if ( maillist.Count <= datapos )
                return null;

            MailData mailData = maillist[datapos];
            guiobj.SetMailItem( mailData );

            return guiobj;
        }

        public void ResetExcList()
        {
            for( int i = 0; i < EXT_ExcMarkList.Length; ++i )
            {
                EXT_ExcMarkList[i].SetActive(false);
            }
        }

        public void ShowExcSprite( int nIndex )
        {
            // nIndex must lie within EXT_ExcMarkList, otherwise the array access throws.
            EXT_ExcMarkList[nIndex].SetActive(true);
        }
        
        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
			base.Hide();
        }

        public override void OnBegin()
        {
			this.gameObject.AddComponent<UIScaleDirecting>();
        }

        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {
            RemoveAll();
            UIPool.Return( MAILITEM_ID, EXT_prefab );
        }

        public void SelectMailTab( int offset )
        {
            // The tab offset is cast straight to E_MailType, so tab order must match the enum
            // values; an out-of-range offset leaves every select icon off.
            SelectedTab = (E_MailType)offset;

            for( int i = 0; i < EXT_TabSelectIcon.Length; ++i )
            {
                if ( offset == i )
                {
                    EXT_TabSelectIcon[i].SetActive( true );
                }
                else
                {
                    EXT_TabSelectIcon[i].SetActive( false );
                }
            }
        }

        public void SetEmptyMessage( bool isActive )
        {
            EXT_EmptyMessage.SetActive( isActive );

            // The gacha tab always shows the disabled receive button; other tabs show it only when
            // the list is empty, and for example isActive false shows the all-receive button
            // instead.
            if ( SelectedTab == E_MailType.MAILTYPE_GACHA )
            {
                EXT_DisableReceiveButton.SetActive( true );
                EXT_AllReceiveButton.SetActive( false );
            }
            else
            {
                EXT_DisableReceiveButton.SetActive( isActive );
                EXT_AllReceiveButton.SetActive( isActive ? false : true );
            }
        }

        public void RemoveAll()
        {
            foreach (KeyValuePair<long, GameObject> mail in m_mailList)
            {
                // Views are moved back under this object before pooling so they leave the grid,
                // and the grid is repositioned once afterwards.
                mail.Value.transform.parent = this.gameObject.transform;
                UIPool.Return(MAILITEM_ID, mail.Value);
            }

            EXT_parent.repositionNow = true;
            EXT_parent.Reposition();

            m_mailList.Clear();
        }

        public void Clear()
        {
            // Unlike RemoveAll, this clears each view's GUIMailInfo first and does not reposition
            // the grid.
            foreach (KeyValuePair<long, GameObject> mail in m_mailList)
            {
                GUIMailInfo info = mail.Value.GetComponent<GUIMailInfo>();
                info.Clear();

                mail.Value.transform.parent = this.gameObject.transform;
                UIPool.Return(MAILITEM_ID, mail.Value);
            }
            m_mailList.Clear();

        }
        

        void OnMailItemSetting( GameObject gameObject )
        {
            // Setup callback given to UIPool.Pooling in Awake; it adds a LongIndex component to
            // the pooled object it receives.
            gameObject.AddComponent<Game.GUI.LongIndex>();
        }

        public void RefreshMailList()
        {
            InitDataInfinite();
        }
        
        protected override void InitDataInfinite()
        {
            LogicMail logicmail = MyLoic as LogicMail;

            // The item count is set from the current list before InitData, so the scroll range
            // matches the list size.
            ScrollView.DataNum = logicmail.CurrentMailList.Count;
            ScrollView.InitData();
        }
    }
}
