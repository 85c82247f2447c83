/*
 * Shows the formation layout and artifact slots of one user batch. SelectFomation is the entry
 * point: it reads the batch's formation type and level from the user's BatchList and activates the
 * matching layout. It also rebinds the slot icon sprites to that layout and collects the batch's
 * artifacts by slot before refreshing every slot. The refresh reads EXT_FormationIcon and
 * m_batchArtifact, so it must follow both earlier steps.
 */
namespace Game.Lobby
{
    using Game.SceneUtility;
    using Game.GUI;
    using Game.User;
    using Game.Table;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Manager = Game.Table.Manager;

    public class GUIFormation : GameGUIIElement
    {
        public GameObject[] EXT_Formation;
        public GUIFormationArtifactItem[] EXT_Artifact;
        public UI2DSprite[] EXT_FormationIcon;

        public UILabel EXT_FormationLevel;

        public long m_selectBatchIndex;

        public int m_selectFormation;
        public int m_selectArtifact;
        public int m_selectFormationLevel;

        /// <summary>
        /// Holds the artifacts of the selected batch keyed by ArtifactSlot; it stays null until
        /// SetBatchArtifact first runs.
        /// </summary>
        public Dictionary<int, ArtifactInfo> m_batchArtifact;

        public int SelectedSlot { get; set; }

        public void SelectFomation(long batchIndex)
        {
            BatchList batchList = IManager<UserManager>.Instance.Get<BatchList>();
            
            // Each new batch selection moves the highlight back to slot 0.
            SelectedSlot = 0;
            m_selectBatchIndex      = batchIndex;
            m_selectFormation       = batchList.Batch[batchIndex].FormationType;
            m_selectFormationLevel  = batchList.Batch[batchIndex].FormationLevel;

            SetFormationUI();
            SetBatchArtifact();
            RefreshArtifactFormation( false );
        }

        /// <summary>
        /// Slots are walked by index, so EXT_FormationIcon needs at least as many entries as
        /// EXT_Artifact. A filled slot gets its item info and formation icon. An artifact ID
        /// missing from the table still fills the item, but leaves the formation icon blank.
        /// </summary>
        public void RefreshArtifactFormation(bool IsEquip)
        {
            for (int i = 0; i < EXT_Artifact.Length; i++)
            {
                if (m_batchArtifact.ContainsKey(i))
                {
                    var artifact            = Manager.Get<Artifact>(m_batchArtifact[i].ArtifactID);
                    EXT_Artifact[i].SetInfo(m_batchArtifact[i]);
                    EXT_FormationIcon[i].sprite2D    = artifact != null ? IconResource.CreateIconSprite(artifact.IconRes) : null;
                }
                else
                {
                    EXT_Artifact[i].SetInfo(null);
                    EXT_FormationIcon[i].sprite2D    = null;
                }

                // IsEquip is passed to every item, so the unequip buttons follow the same mode
                // across all slots.
                EXT_Artifact[i].SetEquip(IsEquip);
                // Only the slot equal to SelectedSlot shows its marker sprite.
                EXT_Artifact[i].EXT_EquipSpr.SetActive(SelectedSlot == i);
            }
        }

        public void SetBatchArtifact()
        {
            var artifact = IManager<UserManager>.Instance.Get<ArtifactList>().Artifact;
            // ToDictionary throws if two artifacts of the batch report the same ArtifactSlot.
            m_batchArtifact = artifact.Where(a => a.Value.BatchIndex == m_selectBatchIndex)
                .ToDictionary(a => a.Value.ArtifactSlot, a => a.Value);
        }
        
        public void SetFormationUI()
        {
            for (int i = 0; i < EXT_Formation.Length; i++)
            {
                // The formation type is used directly as the index into EXT_Formation, and only
                // that layout stays active.
                EXT_Formation[i].SetActive(i == m_selectFormation);
            }
            foreach (UI2DSprite icon in EXT_Formation[m_selectFormation].GetComponentsInChildren<UI2DSprite>())
            {
                int iSlot = -1;
                // The slot comes from the parent object's name. Sprites under other parents get -1
                // and are skipped, and a slot with no matching sprite keeps its previous
                // EXT_FormationIcon entry.
                switch (icon.transform.parent.gameObject.name)
                {
                    case "3960_Position 0":
                        iSlot = 0;
                        break;
                    case "3960_Position 1":
                        iSlot = 1;
                        break;
                    case "3960_Position 2":
                        iSlot = 2;
                        break;
                    case "3960_Position 3":
                        iSlot = 3;
                        break;
                    case "3960_Position 4":
                        iSlot = 4;
                        break;
                    default:
                        break;
                }
                if( iSlot != -1)
                    EXT_FormationIcon[iSlot] = icon;
            }
            EXT_FormationLevel.text = m_selectFormationLevel.ToString();
               
        }

        public override void Show()
        {
            gameObject.SetActive(true);
        }
        public override void Hide()
        {
            gameObject.SetActive(false);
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
    }
}
