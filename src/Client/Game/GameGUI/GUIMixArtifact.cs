/*
 * Lets the player pick artifacts into mix slots, shows those slots and the cost, and sends a
 * combine request once the player confirms. SelectedArtifact holds the chosen artifact keys in
 * pick order, and itemRank holds the rank of the first pick; ClearMix resets both together. Each
 * insert or removal writes the artifact's BatchIndex and then calls UpdateMixGUI, which redraws
 * the slots and the cost from those two fields. OnMix checks the pick count and the player's money
 * through GetMoney before it shows the confirm popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.GUI;
using Game.SceneUtility;
using Game.Table;
using Game.GameDefine;
using Manager = Game.Table.Manager;

namespace Game.Lobby
{
    public class GUIMixArtifact : GameGUIIElement
    {
        public GameObject[] EXT_MixArtifact;
        public UILabel EXT_MixCost;
        public GameObject EXT_MixButton;

        /// <summary>
        /// Keys into the user's ArtifactList, in pick order: at most six, and at most two while
        /// itemRank is rare.
        /// </summary>
        public List<long> SelectedArtifact = new List<long>();
        /// <summary>
        /// Rank of the first picked artifact, or -1 when nothing is picked; it selects the cost row
        /// and the rare slot limit.
        /// </summary>
        private int itemRank = -1;

        public override void Show()
        {
        }
        public override void Hide()
        {
            // The selection is dropped before the list's mix index is reset and the panel is
            // deactivated.
            ClearMix();
            IManager<UserManager>.Instance.Get<User.ArtifactList>().ResetMixIndex();
            gameObject.SetActive( false );
        }
        protected override void ShowOption()
        {
        }
        protected override void HideOption()
        {
        }
        public override void OnBegin()
        {
           
        }
        public override void OnUpdate()
        {
           
        }
        public override void OnEnd()
        {
           
        }
        public void OnMix()
        {
            // A mix needs at least two artifacts, and GetMoney also returns 0 below that count.
            if ( SelectedArtifact.Count < 2 )
            {
                MessageBox.ShowOK( GameText.GetText( 11000005 ), null, null );
                return;
            }

            int value = GetMoney();
            User.Information information = IManager<UserManager>.Instance.Get<User.Information>();

            if ( information.Money < value )
            {
                GUI.MessageBox.ShowOK( string.Format( GameText.GetText( 11000008 ), value ), null, null );
                return;
            }

            // The packet is only built inside the OK callback, so cancelling the popup sends
            // nothing.
            System.Action buttonEvent = () =>
            {
                Network.Http http = TORROVEL.SingleMonoBehaviour<Network.Http>.Instance;
                http.Send( new Share.Packet.CtoS.CombineArtifact( SelectedArtifact ) );
            };
            Popup.ShowOKCancel( buttonEvent );
            Popup.UnderlineText(string.Empty, string.Format(GameText.GetText(11000003), value), "아티팩트를 조합합니다.");
        }
		
		public int GetMoney()
		{
			if ( SelectedArtifact.Count < 2 )
			{
				return 0;
			}
			
			// The cost row key goes up by one for each artifact beyond two and by five for each
			// rank step, so three artifacts of rank 1 read row TYPE_2 + 1 + 5 = TYPE_2 + 6.
			IntegerValue data = Manager.Get<IntegerValue>((int)DEFINE_ARTIFACT_MIX_COST.TYPE_2 + (SelectedArtifact.Count - 2) + itemRank * 5);
			return data.Value;
		}

        /// <summary>
        /// Empties the selection and redraws, which leaves every slot disabled and the shown cost
        /// at 0.
        /// </summary>
        public void MixResult()
        {
            ClearMix();
            UpdateMixGUI();
        }
        public void ClearMix()
        {
            SelectedArtifact.Clear();
            itemRank = -1;
        }
        public void OnClickMixItem( int index )
        {
            // Indices past the list are ignored, and slot 0 cannot be removed by clicking, so the
            // first pick, which fixed itemRank, stays until ClearMix.
            if ( SelectedArtifact.Count <= index || index == 0 )
            {
                return;
            }
            User.ArtifactInfo artifact = IManager<UserManager>.Instance.Get<User.ArtifactList>().Artifact[SelectedArtifact[index]];
            // BatchIndex 0 is written back on removal, the counterpart of the -1 written in
            // OnInsertMixItem.
            artifact.BatchIndex = 0;
            // Remove deletes the first entry equal to this key, which is the clicked entry when
            // the keys are distinct.
            SelectedArtifact.Remove( SelectedArtifact[index] );
            if ( SelectedArtifact.Count == 0 )
            {
                itemRank = -1;
            }
            UpdateMixGUI();
        }
        public void OnInsertMixItem( long artifactIndex )
        {
            if ( SelectedArtifact.Count == 6 )
            {
                return;
            }

            // Once two rare artifacts are in, a third is refused with a message, while other ranks
            // are limited only by the six-slot cap above.
            if ( SelectedArtifact.Count == 2 && itemRank == (int)DEFINE_RANK.RARE )
            {
                GUI.MessageBox.ShowOK( "레어는 2개까지만 조합이 가능합니다.", null, null );
                return;
            }

            User.ArtifactInfo artifact = IManager<UserManager>.Instance.Get<User.ArtifactList>().Artifact[artifactIndex];
            Artifact arti = Manager.Get<Artifact>( artifact.ArtifactID );
            // Only the first pick sets itemRank, and later picks are added without their rank
            // being compared here.
            if ( SelectedArtifact.Count == 0 )
            {
                itemRank = arti.Rank;
            }
            SelectedArtifact.Add( artifactIndex );
            artifact.BatchIndex = -1;
            UpdateMixGUI();
        }
        private void UpdateMixGUI()
        {
            GUIArtifact artifact = IManager<GUIManager>.Instance.GetGUIElement<GUIArtifact>();
            artifact.ShowMix(itemRank);

            // A slot is enabled only when it holds a pick, and for rare mixes the slots from index
            // 2 on stay disabled either way, which matches the two-item rare limit.
            for ( int i = 0; i < EXT_MixArtifact.Length; ++i )
            {
                if ( itemRank == (int)DEFINE_RANK.RARE && i >= 2 )
                {
                    SetButton( i, false );
                }
                else if ( i < SelectedArtifact.Count )
                {
                    SetButton( i, true );
                }
                else
                {
                    SetButton( i, false );
                }
            }

            EXT_MixCost.text = string.Format( GameText.GetText( 11000006 ), GetMoney() );
        }
		
        /// <summary>
        /// Enabling reads SelectedArtifact[index], so a caller may pass true only for an index
        /// below its count, as UpdateMixGUI does; disabling clears the slot's icon.
        /// </summary>
        private void SetButton( int index, bool enable )
        {
            EXT_MixArtifact[index].GetComponent<UIButton>().isEnabled = enable;
            if ( enable )
            {
                User.ArtifactInfo artifact = IManager<UserManager>.Instance.Get<User.ArtifactList>().Artifact[SelectedArtifact[index]];
                Artifact arti = Manager.Get<Artifact>( artifact.ArtifactID );
                EXT_MixArtifact[index].GetComponentInChildren<UI2DSprite>().sprite2D = IconResource.CreateIconSprite( arti.IconRes );
            }
            else
            {
                EXT_MixArtifact[index].GetComponentInChildren<UI2DSprite>().sprite2D = null;
            }
        }
    }
}
