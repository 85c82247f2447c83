/*
 * Main lobby screen showing up to five unit slots with skeleton animations, plus an exclamation
 * mark, event buttons and package reward toggles. Start registers handlers for four server routes.
 * Each handler reads its packet back from Http and, if it exists with no error, refreshes either
 * the exclamation mark or the server event button. OnBegin loads the event icons and reward
 * backgrounds, checks the server event state and hooks the event point label to user information.
 * The ClickUnit methods bring one slot's renderer in front of the others and play that slot's
 * click animation.
 */
using Game.Lobby;

namespace Game.Lobby
{
    using System.Collections.Generic;
    using UnityEngine;
    using Game.Network;
    using Game.User;
    using Game.Table;
    using Game.SceneUtility;
    using TORROVEL;
    using E_ERROR_CODE = Share.E_ErrorCode;
    using Achievement = Game.User.Achievement;

    public class GUIMainLobby : GameGUIIElement
    {
        /// <summary>
        /// Indexed by slot number; the ClickUnit methods read indexes 0 to 4 directly, so at least
        /// five non-null entries are needed.
        /// </summary>
        public GUILobbyUnitSlot[] EXT_UnitSlot = new GUILobbyUnitSlot[5];
        public List<GameObject> EXT_PakgeRewardToggleBtn = new List<GameObject>();
        public List<UITexture> EXT_PakgeRewardToggleBtnBack = new List<UITexture>();
        public UILabel EXT_PackgeItem_PeroidTime;
        public GameObject EXT_ExcMark;
        public GameObject EXT_WorldEventBtn;
        public UI2DSprite EXT_WorldEventIcon;
        public GameObject EXT_WorldEventShopBtn;
        public UI2DSprite EXT_WorldEventShopIcon;
        public UILabel EXT_WorldEventPoint;
        public GameObject EXT_ServerEeventBtn;

        private void Start()
        {
            // Each handler reads its packet back by the same route string, so the two strings in
            // each pair must stay identical.
            AddPacketReceiveEvent<Share.Packet.StoC.AchievementInfo>("/User/AchievementInfo", OnAchievementInfo);
            AddPacketReceiveEvent<Share.Packet.StoC.AchievementComplete>("/Achievement/Complete", OnAchievementComplete);
            AddPacketReceiveEvent<Share.Packet.StoC.MailReceive>("/Mail/MailReceive", OnMailReceive);
            AddPacketReceiveEvent<Share.Packet.StoC.ServerEvent>("/Info/ServerEventInfo", OnServerEvent);
        }

        void OnAchievementInfo()
        {
            // The packet is fetched by route from the shared Http instance rather than passed in
            // as an argument.
            Share.Packet.StoC.AchievementInfo Packet = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.AchievementInfo>("/User/AchievementInfo");

            // A missing packet or any error code leaves the mark untouched.
            if (Packet == null || Packet.ErrorCode != E_ERROR_CODE.NONE)
            {
                return;
            }

            SetExcMark();
        }

        void OnAchievementComplete()
        {
            Share.Packet.StoC.AchievementComplete Packet = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.AchievementComplete>("/Achievement/Complete");

            if (Packet == null || Packet.ErrorCode != E_ERROR_CODE.NONE)
            {
                return;
            }

            SetExcMark();
        }

        void OnMailReceive()
        {
            Share.Packet.StoC.MailReceive Packet = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.MailReceive>("/Mail/MailReceive");

            if (Packet == null || Packet.ErrorCode != E_ERROR_CODE.NONE)
            {
                return;
            }

            SetExcMark();
        }

        void OnServerEvent()
        {
            Share.Packet.StoC.ServerEvent Packet = SingleMonoBehaviour<Http>.Instance.GetReceivePakcet<Share.Packet.StoC.ServerEvent>("/Info/ServerEventInfo");

            // The server event button is re-evaluated only on a successful packet; an error keeps
            // its last state.
            if (Packet == null || Packet.ErrorCode != E_ERROR_CODE.NONE)
            {
                return;
            }

            CheckServerEvent();
        }

        void CheckServerEvent()
        {
            Information info = IManager<UserManager>.Instance.GetInformation();

            // The button shows for any nonzero event type, so type 0 hides it and type 2 shows it.
            ShowServerListEvent( info.CurrentServerEventType != 0);
        }
        

        public void SetExcMark()
        {
            Achievement achievement = IManager<UserManager>.Instance.Get<Achievement>();

            // The exclamation mark mirrors Achievement.CheckExcMark each time this is called.
            if ( achievement.CheckExcMark() )
            {
                EXT_ExcMark.SetActive( true );
            }
            else
            {
                EXT_ExcMark.SetActive( false );
            }
        }
        
        public void AddUnitSlot(int index, DraderexItem draderexItem )
        {
            // index must lie within EXT_UnitSlot; only a null element is tolerated.
            GUILobbyUnitSlot item = EXT_UnitSlot[index];

            if (item == null)
            {
                return;
            }

            // A null item hides the slot, so callers clear a slot by passing null.
            if (null == draderexItem)
            {
                item.Hide();
                return;
            }
            
            SkeletonDataAsset skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(draderexItem.Data.UnitPath);

            // If the skeleton asset fails to load, the slot is left exactly as before, neither
            // shown nor hidden.
            if (null == skeletonDataAsset)
            {
                return;
            }
            

            item.Show();
            item.SetUnitSlot( index, skeletonDataAsset, draderexItem.Data.Index, draderexItem );
            // Skin "L" is applied only when the skeleton data defines it; otherwise the current
            // skin stays.
            if ( null != item.EXT_Animation.skeleton.data.FindSkin("L") )
            {
                item.EXT_Animation.skeleton.SetSkin("L");
            }
            item.SetUnitSlotInfo();
        }

        public void ShowLobbyMenu()
        {

        }

        public void HideLobbyMenu()
        {

        }

        public void HideUnitSlot( int index )
        {
            // Unlike AddUnitSlot, there is no null check here: index must be in range and the slot
            // assigned, or this throws.
            GUILobbyUnitSlot item = EXT_UnitSlot[index];
            item.Hide();
        }

        public void ShowUnitSlot( int index )
        {
            GUILobbyUnitSlot item = EXT_UnitSlot[index];
            item.Show();
        }

        public void AllHideUnitSlot()
        {
            // Covers every array entry, so each entry must be non-null for HideUnitSlot to
            // succeed.
            for( int i = 0; i < EXT_UnitSlot.Length; ++i )
            {
                HideUnitSlot(i);
            }
        }

        public void AllShowUnitSlot()
        {
            for ( int i = 0; i < EXT_UnitSlot.Length; ++i )
            {
                ShowUnitSlot(i);
            }
        }

        public override void OnBegin()
        {
            // Both event buttons use the same icon image.
            EXT_WorldEventIcon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite("Data/GUI/Event/EventButton.png");
            EXT_WorldEventShopIcon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite("Data/GUI/Event/EventButton.png");

            // The server event button is set from current user information here, before any
            // ServerEventInfo packet arrives.
            CheckServerEvent();
            
            for ( int i = 0; i < EXT_PakgeRewardToggleBtnBack.Count; ++i )
            {
                // GenerateT is called once per entry, always with the same path.
                EXT_PakgeRewardToggleBtnBack[i].mainTexture = Game.SceneUtility.SpriteResource.GenerateT("Data/GUI/Icon/Item/SubscriptIcon_shop.png");
            }

            InitFunc();
        }

        void InitFunc()
        {
            Information info = IManager<UserManager>.Instance.GetInformation();
            // Registers UpdateEventPoint under the EventPoint information type, so the point label
            // can follow that value.
            info.SetActionInformationValue(E_InformationType.EventPoint, UpdateEventPoint );
        }

        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {

        }

        public void ShowDailyRwardBtn(int BtnArrayIndex)
        {
            // Only the button at BtnArrayIndex stays active; an index outside the list, such as
            // -1, hides them all.
            for (int i = 0; i < EXT_PakgeRewardToggleBtn.Count; ++i)
            {
                if (i == BtnArrayIndex)
                {
                    EXT_PakgeRewardToggleBtn[i].gameObject.SetActive(true);
                }
                else
                {
                    EXT_PakgeRewardToggleBtn[i].gameObject.SetActive(false);
                }
            }
        }

        public void ClickUnit1()
        {
            for( int i =0; i < 5;++i)
            {
                GUILobbyUnitSlot unit = EXT_UnitSlot[i];
                // Slots without an animation, skeleton data or MeshRenderer are skipped and keep
                // their previous sorting order; a null slot itself would throw.
                if ( unit.EXT_Animation == null )
                {
                    continue;
                }

                if ( unit.EXT_Animation.skeletonDataAsset == null )
                {
                    continue;
                }

                var mesh = unit.EXT_Animation.GetComponent<MeshRenderer>();

                if ( mesh == null )
                {
                    continue;
                }
                

                // Slot 0 gets sorting order 2 and the other slots get 1, so slot 0 draws in front
                // of them.
                if ( i == 0 )
                {
                    mesh.sortingOrder = 2;
                    // PlayClickAnim runs only for the clicked slot, after its order has been
                    // raised.
                    unit.PlayClickAnim();
                }
                else
                {
                    mesh.sortingOrder = 1;
                }
            }
        }

        public void ClickUnit2()
        {
            for( int i =0; i < 5;++i)
            {
                GUILobbyUnitSlot unit = EXT_UnitSlot[i];
                if ( unit.EXT_Animation == null )
                {
                    continue;
                }

                if ( unit.EXT_Animation.skeletonDataAsset == null )
                {
                    continue;
                }

                var mesh = unit.EXT_Animation.GetComponent<MeshRenderer>();

                if ( mesh == null )
                {
                    continue;
                }
                // Same scheme as ClickUnit1, with slot 1 raised to order 2.
                if ( i == 1 )
                {
                    mesh.sortingOrder = 2;
                    unit.PlayClickAnim();
                }
                else
                {
                    mesh.sortingOrder = 1;
                }
            }
        }

        public void ClickUnit3()
        {
            for( int i =0; i < 5;++i)
            {
                GUILobbyUnitSlot unit = EXT_UnitSlot[i];
                if ( unit.EXT_Animation == null )
                {
                    continue;
                }

                if ( unit.EXT_Animation.skeletonDataAsset == null )
                {
                    continue;
                }

                var mesh = unit.EXT_Animation.GetComponent<MeshRenderer>();

                if ( mesh == null )
                {
                    continue;
                }

                // Slot 2 is raised here; after ClickUnit3, slots 0, 1, 3 and 4 sit at order 1.
                if ( i == 2 )
                {
                    mesh.sortingOrder = 2;
                    unit.PlayClickAnim();
                }
                else
                {
                    mesh.sortingOrder = 1;
                }
            }
        }

        public void ClickUnit4()
        {
            for( int i =0; i < 5;++i)
            {
                GUILobbyUnitSlot unit = EXT_UnitSlot[i];
                if ( unit.EXT_Animation == null )
                {
                    continue;
                }

                if ( unit.EXT_Animation.skeletonDataAsset == null )
                {
                    continue;
                }

                var mesh = unit.EXT_Animation.GetComponent<MeshRenderer>();

                if ( mesh == null )
                {
                    continue;
                }

                // Slot 3 is raised; the other slots drop to 1 even if an earlier click had raised
                // them.
                if ( i == 3 )
                {
                    mesh.sortingOrder = 2;
                    unit.PlayClickAnim();
                }
                else
                {
                    mesh.sortingOrder = 1;
                }
            }
        }

        public void ClickUnit5()
        {
            for( int i =0; i < 5;++i)
            {
                GUILobbyUnitSlot unit = EXT_UnitSlot[i];
                if ( unit.EXT_Animation == null )
                {
                    continue;
                }

                if ( unit.EXT_Animation.skeletonDataAsset == null )
                {
                    continue;
                }

                var mesh = unit.EXT_Animation.GetComponent<MeshRenderer>();

                if ( mesh == null )
                {
                    continue;
                }

                // Slot 4 is raised, which completes the five fixed-index variants.
                if ( i == 4 )
                {
                    mesh.sortingOrder = 2;
                    unit.PlayClickAnim();
                }
                else
                {
                    mesh.sortingOrder = 1;
                }
            }
        }

        public void ShowWorldEvent( bool isShow )
        {
            // A null button reference is tolerated; the call then does nothing.
            if ( EXT_WorldEventBtn != null )
            {
                EXT_WorldEventBtn.SetActive( isShow );
            }
        }

        public void ShowWorldEventShop( bool isShow )
        {
            if ( EXT_WorldEventShopBtn != null )
            {
                EXT_WorldEventShopBtn.SetActive( isShow );
                // The point label is refreshed whenever the shop button exists, whether it is
                // being shown or hidden.
                UpdateEventPoint();
            }
        }

        public void ShowServerListEvent( bool isShow )
        {
            if ( EXT_ServerEeventBtn != null )
            {
                EXT_ServerEeventBtn.SetActive( isShow );
            }
        }

        public void UpdateEventPoint()
        {
            Information info = IManager<UserManager>.Instance.GetInformation();
            // Text entry 900220 is formatted with the user's current EventPoint value.
            EXT_WorldEventPoint.text = GameText.GetText(900220, info.EventPoint);
        }
	}
}
