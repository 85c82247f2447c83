/*
 * Runs the attendance reward window. UpdateWindow stores the current day and attendance type, sets
 * the titles and fills the Reward_1 to Reward_28 slots from DayBonusTableItem rows keyed by type
 * and day. SetRewardSlotData draws one slot, either as a stamp for a day already passed or as a
 * reward icon and label chosen by Reward_type; a false result hides that slot.
 * StartToDayRewardAnim then plays a Spine stamp effect on today's slot, and EndStamp_Anim swaps in
 * the stamp when that animation ends. Both read m_CurBonusDay and m_CurAttendType, so UpdateWindow
 * must run first.
 */
using UnityEngine;

using Game.Table;
using Game.SceneUtility;

namespace Game.Lobby
{
    public class GUIDayBonus : GameGUIIElement
    {

        /// <summary>
        /// Today's day number, which picks the Reward_{n} child. It stays 0 until UpdateWindow
        /// runs.
        /// </summary>
        private int m_CurBonusDay = 0;
        /// <summary>
        /// Attendance type, 0, 1 or 2 per the case comments. It picks the animation, the stamp
        /// sprite and the title.
        /// </summary>
        private int m_CurAttendType = 0;

        public UILabel EXT_TitleLabel;

        public override void Show()
        {

        }

        /// <summary>
        /// Hiding pops the current game logic from LogicManager instead of deactivating any object.
        /// </summary>
        public override void Hide()
        {
            IManager<LogicManager>.Instance.PopGameLogic();
        }

        #region not Used
        protected override void ShowOption()
        { }
        public override void OnBegin()
        { }
        public override void OnUpdate()
        { }
        public override void OnEnd()
        { }
        #endregion

        /// <summary>
        /// The animation is chosen from m_CurAttendType as stored by UpdateWindow, not from the
        /// AttendanceType argument.
        /// </summary>
        public void StartToDayRewardAnim( int AttendanceType )
        {
            string path = string.Format("930_RewardItems/Reward_{0}", m_CurBonusDay );

            Transform trans = this.gameObject.transform.FindChild(path);
            if (null == trans)
                return;

            // The slot is shown, but its content children are hidden so only the effect is visible
            // while it plays. All five children must exist.
            trans.gameObject.SetActive(true);
            //진정 연출
            Transform Draderex = trans.FindChild("draderex"); 
            Transform etc1 = trans.FindChild("etc"); 
            Transform etc2 = trans.FindChild("etc_ico"); 
            Transform Etc3 = trans.FindChild("complate"); 
            Transform LabelObj = trans.FindChild("RewardLabel"); 
            Draderex.gameObject.SetActive(false);
            etc1.gameObject.SetActive(false);       
            etc2.gameObject.SetActive(false);
            Etc3.gameObject.SetActive(false);
            LabelObj.gameObject.SetActive(false);

            //이펙트 연출
            var effectTrans = trans.FindChild("ToDayEffect");
            // The effect node is created the first time and reused on later calls.
            if (null == effectTrans)
            {
                GameObject effObj = new GameObject("ToDayEffect");
                effObj.transform.parent = trans.transform;
                effectTrans = effObj.transform;
            }
            // Resets the effect's transform so it sits exactly on the slot.
            effectTrans.transform.localPosition = Vector3.zero;
            effectTrans.transform.localScale = Vector3.one;
            effectTrans.transform.localRotation = Quaternion.identity;
            effectTrans.gameObject.layer = 27;
            SkeletonAnimation anim = effectTrans.GetComponent<SkeletonAnimation>();
            // The SkeletonAnimation component is added only once.
            if (null == anim)
            {
                anim = effectTrans.gameObject.AddComponent<SkeletonAnimation>();
            }
            
            // The data asset is assigned and then Reset and Update are called so the skeleton and
            // its state exist before SetAnimation runs on track 0 without looping.
            SkeletonDataAsset newAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>("Data/GUI/Effect/attendance_SkeletonData.asset");
            anim.skeletonDataAsset = newAsset;
            anim.Reset();
            anim.Update();
            anim.loop = false;
            // Type 1 plays attendance2, type 2 plays attendance1, and any other value plays
            // attendance.
            switch (m_CurAttendType)
            {
                case 0:
                    anim.state.SetAnimation(0, "attendance", false);
                    break;
                case 1:
                    anim.state.SetAnimation(0, "attendance2", false);
                    break;
                case 2:
                    anim.state.SetAnimation(0, "attendance1", false);
                    break;
                default:
                    anim.state.SetAnimation(0, "attendance", false);
                    break;
            }
            
            // Removing the handler before adding it keeps a single End handler even if this method
            // runs many times on the same effect.
            anim.state.End -= EndStamp_Anim;
            anim.state.End += EndStamp_Anim;
        }

        /// <summary>
        /// Called when the stamp animation's track ends. It shows the complete node with the stamp
        /// for the stored type. For types outside 0 to 2 the stamp sprite keeps whatever name it
        /// had.
        /// </summary>
        void EndStamp_Anim(Spine.AnimationState state, int trackIndex)
        {
            string path = string.Format("930_RewardItems/Reward_{0}", m_CurBonusDay);
            Transform trans = this.gameObject.transform.FindChild(path);
            if (null == trans)
                return;

            trans.gameObject.SetActive(true);
            //콤플리트
            Transform complate = trans.FindChild("complate");
            UISprite stamp = complate.FindChild("reward_gold").GetComponent<UISprite>();
            switch (m_CurAttendType)
            {
                case 0://AttendanceType.Normal
                    stamp.spriteName = "stamp";
                    break;
                case 1://AttendanceType.New
                    stamp.spriteName = "stamp_newbie";
                    break;
                case 2://AttendanceType.ReConnect
                    stamp.spriteName = "stamp_return";
                    break;
            }
            complate.gameObject.SetActive(true);
        }

        public void UpdateWindow(int CurDay, int AttendanceType)
        {
            // The values are stored before the SubTitle check, so later animation calls use the
            // new day even if this method returns early.
            m_CurBonusDay = CurDay;
            m_CurAttendType = AttendanceType;
            Transform subTitle = this.gameObject.transform.FindChild("SubTitle");
            if (null == subTitle)
                return;

            // A Unity object tests false when unassigned or destroyed. An unknown type falls back
            // to the type 0 title.
            if (EXT_TitleLabel)
            {
                switch(AttendanceType)
                {
                    case 0://AttendanceType.Normal
                        EXT_TitleLabel.text = GameText.GetText( 6100000 );
                        break;
                    case 1://AttendanceType.New
                        EXT_TitleLabel.text = GameText.GetText( 6100001 );
                        break;
                    case 2://AttendanceType.ReConnect
                        EXT_TitleLabel.text = GameText.GetText( 6100002 );
                        break;
                    default:
                        EXT_TitleLabel.text = GameText.GetText(6100000);
                        break;
                }                
            }

            UILabel SubTitleText = subTitle.GetComponent<UILabel>();
            // String row 6000000 is a format string whose {0} receives CurDay. If the row is
            // missing, a fixed fallback text is shown.
            String TableData = Game.Table.Manager.Get<Game.Table.String>(new int[] { 6000000 });
            if (null == TableData)
                SubTitleText.text = "Invalid StringData 6000000";
            else
                SubTitleText.text = string.Format(TableData.Text, CurDay);

            DayBonusTableItem item = null;
            bool getResult = false;
            string path = string.Empty;
            // Covers days 1 to 28. A day whose table row or slot child is missing is skipped and
            // left as it was, not hidden.
            for (int i = 0; i < 28; i++ )
            {
                item = Game.Table.Manager.Get<DayBonusTableItem>(new int[] { AttendanceType, i + 1 });   // AttendanceType, Day
                if (null == item)
                    continue;
                path = string.Format("930_RewardItems/Reward_{0}", i + 1 );
                Transform trans = this.gameObject.transform.FindChild(path);
                if (null == trans)
                    continue;
                trans.gameObject.SetActive(true);

                // Only days before CurDay get a stamp. With CurDay 3, for example, days 1 and 2
                // are stamped, while day 3 and days 4 to 28 show their rewards, so
                // StartToDayRewardAnim can stamp day 3 afterwards.
                if( i + 1 <= CurDay )
                {
                    if( CurDay == i + 1 )                        
                        getResult = SetRewardSlotData(trans, item, false, AttendanceType);
                    else 
                        getResult = SetRewardSlotData(trans, item, true, AttendanceType);
                }
                else
                {
                    getResult = SetRewardSlotData(trans, item, false, AttendanceType);
                }

                // A false result means the slot could not be drawn, so it is hidden.
                if( !getResult )
                    trans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns true when the slot was drawn. Returns false when a child node, a table row or a
        /// sprite is missing.
        /// </summary>
        public bool SetRewardSlotData(Transform RootTrans, DayBonusTableItem item, bool bComplate , int AttendanceType)
        {
            E_MailIconType refType = (E_MailIconType)item.Reward_type;
            
            Transform Draderex = RootTrans.FindChild("draderex");
            Transform etc = RootTrans.FindChild("etc");
            Transform etc_icon = RootTrans.FindChild("etc_ico");
            Transform complate = RootTrans.FindChild("complate");
            Transform LabelObj = RootTrans.FindChild("RewardLabel");
            UILabel RewardLabelObj = LabelObj.GetComponent<UILabel>();
            
            // All five child nodes are required to draw the slot.
            if( null == Draderex || null == etc || null == etc_icon || null == LabelObj || null == complate || null == RewardLabelObj )
                return false;

            // All variants are hidden first so each call shows only one of them.
            Draderex.gameObject.SetActive(false);
            etc.gameObject.SetActive(false);
            etc_icon.gameObject.SetActive(false);
            complate.gameObject.SetActive(false);

            
            // The label text comes from the string row at Reward_str_index. Without that row, the
            // raw Reward_value is shown; for example, 500 shows as "500".
            String ValueTable = Game.Table.Manager.Get<Game.Table.String>(new int[] { item.Reward_str_index});
            if (null == ValueTable)
                RewardLabelObj.text = item.Reward_value.ToString();
            else
                RewardLabelObj.text = ValueTable.Text;

            // A passed day shows only the stamp for its attendance type. The label is hidden and
            // no reward icon is drawn.
            if (bComplate)
            {
                UISprite stamp = complate.FindChild("reward_gold").GetComponent<UISprite>();
                switch (AttendanceType)
                {
                    case 0://AttendanceType.Normal
                        stamp.spriteName = "stamp";
                        break;
                    case 1://AttendanceType.New
                        stamp.spriteName = "stamp_newbie";
                        break;
                    case 2://AttendanceType.ReConnect
                        stamp.spriteName = "stamp_return";
                        break;
                }                    
                complate.gameObject.SetActive(true);
                RewardLabelObj.gameObject.SetActive(false);
                return true;
            }

            // The label is made visible and the four currency icons under etc are hidden, so at
            // most one of them is turned back on below.
            RewardLabelObj.gameObject.SetActive(true);
            etc.FindChild("reward_gold").gameObject.SetActive(false);
            etc.FindChild("reward_stamina").gameObject.SetActive(false);
            etc.FindChild("reward_point").gameObject.SetActive(false);
            etc.FindChild("reward_cash").gameObject.SetActive(false);

            switch (refType)
	        {
                case E_MailIconType.MAILICONTYPE_GAMEMONEY :
                    etc.gameObject.SetActive(true);
                    etc.FindChild("reward_gold").gameObject.SetActive(true);
            		break;
                case E_MailIconType.MAILICONTYPE_CASH :
                    etc.gameObject.SetActive(true);
                    etc.FindChild("reward_cash").gameObject.SetActive(true);
            		break;
                case E_MailIconType.MAILICONTYPE_FRIENDSHIP_POINT:
                    etc.gameObject.SetActive(true);
                    etc.FindChild("reward_point").gameObject.SetActive(true);
                    break;
                // Both stamina reward types share the stamina icon.
                case E_MailIconType.MAILICONTYPE_STAMINA_PER:
                    etc.gameObject.SetActive(true);
                    etc.FindChild("reward_stamina").gameObject.SetActive(true);
                    break;
                case E_MailIconType.MAILICONTYPE_STAMINA_ADD :
                    etc.gameObject.SetActive(true);
                    etc.FindChild("reward_stamina").gameObject.SetActive(true);
            		break;
                // Both gacha types use one generic icon and return straight away.
                case E_MailIconType.MAILICONTYPE_DRADEREX_GACHA :
                case E_MailIconType.MAILICONTYPE_ARTIFACT_GACHA :
                    {
                        Sprite sprtie = SpriteResource.Generate("Data/GUI/Icon/Item/Gacha.png");
                        if (null == sprtie)
                            return false;
                        etc_icon.gameObject.SetActive(true);
                        UI2DSprite icon = etc_icon.FindChild("ico").GetComponent<UI2DSprite>();
                        icon.sprite2D = sprtie;
                        return true;
                    }
                // A Draderex reward shows the unit's face. A missing unit row or sprite returns
                // false, which hides the slot.
                case E_MailIconType.MAILICONTYPE_DRADEREX :
                    {
                        Unit unit = Manager.Get<Unit>(new int[] { item.Reward_index});
                        if (null == unit)
                            return false;
                        Sprite sprtie = SpriteResource.Generate(unit.FaceName);
                        if (null == sprtie)
                            return false;
                        Draderex.gameObject.SetActive(true);
                        UI2DSprite icon = Draderex.FindChild("draderex_ico").GetComponent<UI2DSprite>();
                        icon.sprite2D = sprtie;
                    }
            		break;
                case E_MailIconType.MAILICONTYPE_ARTIFACT :
                    {
                        Artifact artifact = Manager.Get<Artifact>(new int[] { item.Reward_index});
                        if (null == artifact)
                            return false;
                        Sprite sprtie = SpriteResource.Generate(artifact.IconRes);
                        if (null == sprtie)
                            return false;
                        etc_icon.gameObject.SetActive(true);
                        UI2DSprite icon = etc_icon.FindChild("ico").GetComponent<UI2DSprite>();
                        icon.sprite2D = sprtie;
                    }
            		break;
                case E_MailIconType.MAILICONTYPE_FAVOR_ITEM :
                    {
                        Item FavorItem = Manager.Get<Item>(new int[] { item.Reward_index});
                        if (null == FavorItem)
                            return false;
                        Sprite sprtie = SpriteResource.Generate(FavorItem.IconName);
                        if (null == sprtie)
                            return false;
                        etc_icon.gameObject.SetActive(true);
                        UI2DSprite icon = etc_icon.FindChild("ico").GetComponent<UI2DSprite>();
                        icon.sprite2D = sprtie;
                    }
            		break;
                case E_MailIconType.MAILICONTYPE_RANDOM_GACHA :
                    {
                        Sprite sprtie = SpriteResource.Generate("Data/GUI/Icon/Item/emblem_random.png");
                        if (null == sprtie)
                            return false;
                        etc_icon.gameObject.SetActive(true);
                        UI2DSprite icon = etc_icon.FindChild("ico").GetComponent<UI2DSprite>();
                        icon.sprite2D = sprtie;
                    }
                    break;
                case E_MailIconType.MAILICONTYPE_ITEM_SELECT:
                    {
                        Sprite sprtie = SpriteResource.Generate("Data/GUI/Icon/Item/select_rewardItem.png");
                        if (null == sprtie)
                            return false;
                        etc_icon.gameObject.SetActive(true);
                        UI2DSprite icon = etc_icon.FindChild("ico").GetComponent<UI2DSprite>();
                        icon.sprite2D = sprtie;
                    }
                    break;
			    // Any other type shows only the label and still counts as drawn.
			    default:
                    break;
	        }
             
            return true;
        }
    }
}
