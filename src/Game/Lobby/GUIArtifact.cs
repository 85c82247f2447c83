/*
 * Lists the user's artifacts whose BatchIndex is 0 in a grid, in a formation mode or a mix mode.
 * Show rebuilds ShowArtifact from the user's ArtifactList, destroys slots that left that set and
 * adds or refreshes the rest through AddArtifact. AddArtifact encodes each slot's eligibility in
 * its GameObject name, using the mode fields set just before. ShowArtifactFormation and ShowMix
 * set those fields, call Show, read the first name character back to switch each slot's buttons,
 * then reposition the grid.
 */
using UnityEngine;
using Game.Network;
using Game.User;
using Game.OpCode;
using System.Collections.Generic;
using System.Linq;
using Game.Table;
using Game.GUI;

namespace Game.Lobby
{
    public class GUIArtifact : GameGUIIElement
    {
        public GameObject EXT_ItemPrefab;
        public UIGrid EXT_parentGrid;
        public UIScrollView EXT_scrollView;
        public UILabel EXT_ColletionCount;
        public UILabel EXT_NoCountLabel;
        public GameObject EXT_SortUp;
        public GameObject EXT_SortDown;

        public Dictionary<long, ArtifactInfo> ShowArtifact { get; set; }

        /// <summary>
        /// Slots keyed by ArtifactIndex; kept across Show calls so existing objects are reused.
        /// </summary>
        private Dictionary<long, GUIArtifactItem> m_slotList = new Dictionary<long, GUIArtifactItem>();
        private int formationType = -1;
        /// <summary>
        /// A value of -1 makes AddArtifact use the rank-4 rule instead of matching a chosen rank.
        /// </summary>
        private int mixArtifactRank = -1;
        private bool mixArtifact = false;
        /// <summary>
        /// Hides the team setting and mix screens, shows the formation screen on the batch for the
        /// team setting's formation type, then lists artifacts for that type.
        /// </summary>
        public void OnArtifact()
        {
            var teamSetting = LogicManager.Instance.Get<TeamSetting>();
            teamSetting.Hide();

            var mixArtifact = GUIManager.Instance.GetGUIElement<GUIMixArtifact>();
            mixArtifact.Hide();

            var formation = GUIManager.Instance.GetGUIElement<GUIFormation>();
            formation.Show();

            var batchList = UserManager.Instance.Get<BatchList>();
            var batch = batchList.GetFormationByType(teamSetting.FormationType);
            formation.SelectFomation(batch.BatchIndex);

            ShowArtifactFormation(teamSetting.FormationType);
        }

        /// <summary>
        /// The fields must be set before Show, because Show names every slot from them; a slot
        /// counts as equipable when its name starts with '0'.
        /// </summary>
        public void ShowArtifactFormation(int formation)
        {
            formationType = formation;
            mixArtifact = false;
            Show();
            foreach (var sel in m_slotList)
            {
                sel.Value.SetFormation(sel.Value.name[0] == '0');
            }
            Reposition();
        }

        public void ShowMix(int onSelectArtifactRank = -1)
        {
            mixArtifactRank = onSelectArtifactRank;
            mixArtifact = true;
            Show();
            foreach (var sel in m_slotList)
            {
                sel.Value.SetMix(sel.Value.name[0] == '0');
            }
            Reposition();
            
        }

        /// <summary>
        /// Reuses whatever mode fields were last set, but always applies the formation button
        /// layout.
        /// </summary>
        public void RefreshShow()
        {
            
            Show();
            foreach (var sel in m_slotList)
            {
                sel.Value.SetFormation(sel.Value.name[0] == '0');
            }
            Reposition();
        }
        public void OnClickTypeButton()
        {
            var teamSetting = LogicManager.Instance.Get<TeamSetting>();
            teamSetting.Show();
            teamSetting.ShowFormationList();
            LogicManager.Instance.PopGameLogic();
        }

        /// <summary>
        /// repositionNow is set and Reposition is also called directly, so the grid is laid out at
        /// once; the scroll view is then reset to its start.
        /// </summary>
        public void Reposition()
        {
            EXT_parentGrid.repositionNow = true;
            EXT_parentGrid.Reposition();
            EXT_scrollView.ResetPosition();
        }

        public override void Show()
        {
            gameObject.SetActive(true);

            // The removal step must follow this assignment, since it compares the existing slots
            // with the new set.
            ShowArtifact = UserManager.Instance.Get<ArtifactList>().Artifact.Where(a => a.Value.BatchIndex == 0).ToDictionary(a => a.Key, a => a.Value);
            RemoveDeletedArtifact();
            UpdateArtifact();
        }

        public void UpdateArtifact()
        {
            int count = 0;
            foreach (var sel in ShowArtifact)
            {
                AddArtifact(sel.Value);
                ++count;
            }

            // The count is shown against the inventory's artifact slot count, e.g. 7 artifacts and
            // 30 slots give "[7/30]"; the empty label shows only at zero.
            EXT_NoCountLabel.gameObject.SetActive(count == 0);

            var inventory = UserManager.Instance.Get<Game.User.Inventory>();
            if (count == 0)
            {
                EXT_ColletionCount.text = "[" + count + "/" + inventory.ArtifactSlotCount.ToString() + "]";
            }
            else
            {
                EXT_ColletionCount.text = "[" + count + "/" + inventory.ArtifactSlotCount.ToString() + "]";
            }
        }

        public void RemoveDeletedArtifact()
        {
            // Keys are collected into a list first, because removing from m_slotList while
            // enumerating it would throw.
            List<long> removeKeyList = m_slotList.Where(pair => !ShowArtifact.ContainsKey(pair.Key)).Select(pair => pair.Key).ToList();
            foreach(var key in removeKeyList)
            {
                GameObject.DestroyObject(m_slotList[key].gameObject);
                m_slotList.Remove(key);
            }
        }

        public override void Hide()
        {
            gameObject.SetActive(false);
        }

        protected override void ShowOption() { }
        protected override void HideOption() { }

        public override void OnBegin() { }
        public override void OnUpdate() { }
        public override void OnEnd() { }

        public void ClearArtifact()
        {
            foreach (var sel in m_slotList)
            {
                GameObject.DestroyObject(sel.Value.gameObject);
            }

            m_slotList.Clear();
        }

        /// <summary>
        /// An existing slot is refreshed in place; otherwise a prefab copy is placed under the
        /// grid, tagged with a LongIndex holding the artifact index and registered. If the table
        /// lookup fails, the slot stays but is not renamed.
        /// </summary>
        public void AddArtifact(ArtifactInfo artifactInfo)
        {
            GameObject sel;
            Artifact artifactTable;
            if (m_slotList.ContainsKey(artifactInfo.ArtifactIndex))
            {
                sel = m_slotList[artifactInfo.ArtifactIndex].gameObject;
                artifactTable = m_slotList[artifactInfo.ArtifactIndex].SetInfo(artifactInfo);
            }
            else
            {
                sel = Instantiate(EXT_ItemPrefab) as GameObject;
                sel.transform.parent = EXT_parentGrid.transform;
                sel.transform.localScale = Vector3.one;
                sel.transform.localPosition = Vector3.zero;

                LongIndex index = sel.AddComponent<LongIndex>();
                index.Index = artifactInfo.ArtifactIndex;

                var item = sel.GetComponent<GUIArtifactItem>();
                artifactTable = item.SetInfo(artifactInfo);
                m_slotList.Add(artifactInfo.ArtifactIndex, item);

            }
            if (artifactTable == null)
                return;

            // The name is a flag digit, the Type and 9 minus Rank, with flag 0 marking an eligible
            // slot. With no requested rank, rank 4 gets flag 1 and other ranks 0; with a requested
            // rank, only that rank gets 0. E.g. Type 2, Rank 3, eligible gives "026".
            if (mixArtifact)
            {
                if (mixArtifactRank == -1)
                {
                    sel.name = string.Format("{0}{1}{2}", artifactTable.Rank == 4 ? 1 : 0, artifactTable.Type, 9 - artifactTable.Rank);
                }
                else
                {
                    sel.name = string.Format("{0}{1}{2}", mixArtifactRank == artifactTable.Rank ? 0 : 1, artifactTable.Type, 9 - artifactTable.Rank);
                    
                }
            }
            else
            {
                // Type 0 is always eligible; otherwise Type minus 1 must equal formationType, e.g.
                // formationType 1 with Type 2.
                sel.name = string.Format("{0}{1}{2}", (artifactTable.Type == 0 || formationType == artifactTable.Type - 1) ? 0 : 1, artifactTable.Type, 9 - artifactTable.Rank);
            }
        }
    }
}
