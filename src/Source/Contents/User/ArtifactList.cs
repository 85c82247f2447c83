/*
 * Keeps the player's artifacts in a dictionary keyed by artifact index, with each artifact's equip
 * position given by its BatchIndex and ArtifactSlot. Artifacts are added as copies of either a
 * local ArtifactInfo or a packet record, and duplicate indexes are ignored. Equipping moves an
 * artifact into a batch and slot after clearing the other artifact that held that position, and
 * unequipping sets both values to 0. Slot lookups scan every entry and return the first match,
 * with 0 or null meaning none was found.
 */
using System.Collections.Generic; 

using Game;
using Game.UI;
using Share.Packet;

namespace Game.User
{
	public class ArtifactList : IContents
	{
		private Dictionary<long, ArtifactInfo> m_artifactList = new Dictionary<long, ArtifactInfo>();

		public System.Collections.Generic.Dictionary<long, ArtifactInfo> Artifact
		{
			get { return m_artifactList; }
		}

		public ArtifactList ()
		{
			
        }

		/// <summary>
		/// Stores a copy, so later changes to the caller's object do not reach the list; when the
		/// index is already present, the existing entry is kept.
		/// </summary>
		public void AddArtifact(ArtifactInfo info) 
		{
			if(false == m_artifactList.ContainsKey(info.ArtifactIndex))
			{
				m_artifactList.Add(info.ArtifactIndex, new ArtifactInfo(info));
			}
		}

		public void AddArtifact(Share.Packet.ArtifactInfo info) 
		{
			if(false == m_artifactList.ContainsKey(info.ArtifactIdx))
			{
				m_artifactList.Add(info.ArtifactIdx, new ArtifactInfo(info));
			}
		}

		/// <summary>
		/// Example: if artifact 7 sits in batch 2 slot 1 and artifact 9 is equipped there, 7 is
		/// first reset to 0, 0 and 9 then takes batch 2 slot 1. An occupant whose key is 0 is not
		/// cleared, since FindArtifact uses 0 to mean an empty position.
		/// </summary>
		public void EquitChangeArtifact(long ArtifactIdx, long newBatchIndex, int newArtifactSlot)
		{
			long prevArtifactIdx = FindArtifact(newBatchIndex, newArtifactSlot);
			if (prevArtifactIdx != 0 && prevArtifactIdx != ArtifactIdx) UnEquitChangeArtifact(prevArtifactIdx);

			if(m_artifactList.ContainsKey(ArtifactIdx))
			{
				m_artifactList[ArtifactIdx].EquipChange(newBatchIndex, newArtifactSlot);
			}
			else
			{
				// 실패
			}
		}

        public void UnEquitChangeArtifact(long ArtifactIdx)
        {
            if (m_artifactList.ContainsKey(ArtifactIdx))
            {
                m_artifactList[ArtifactIdx].EquipChange(0, 0);
            }
            else
            {
                // 실패
            }
        }

		public void RemoveArtifact(long batchIndex, int artifactSlot)
		{
            foreach (var item in m_artifactList)
            {
                if (item.Value.ArtifactSlot == artifactSlot && item.Value.BatchIndex == batchIndex)
                {
                    // The break is needed because continuing the foreach after changing the
                    // dictionary would throw on the next step.
                    m_artifactList.Remove(item.Key);
                    break;
                }
            }
        }

		public long FindArtifact(long batchIndex, int artifactSlot)
		{
            foreach (var item in m_artifactList)
            {
                if (item.Value.ArtifactSlot == artifactSlot && item.Value.BatchIndex == batchIndex)
                {
                    return item.Key;
                }
            }

            return 0;
		}

        public ArtifactInfo GetArtifact(long batchIndex, int artifactSlot)
        {
            foreach (var item in m_artifactList)
            {
                if (item.Value.ArtifactSlot == artifactSlot && item.Value.BatchIndex == batchIndex)
                {
                    return item.Value;
                }
            }

            return null;
        }

		public void RemoveArtifact(long artifactIndex)
		{
			m_artifactList.Remove(artifactIndex);
		}

		/// <summary>
		/// Entries with BatchIndex -1 are set back to 0, and all others are left unchanged.
		/// </summary>
		public void ResetMixIndex()
		{
            foreach (var item in m_artifactList)
            {
                if (item.Value.BatchIndex == -1)
                    item.Value.BatchIndex = 0;

            }
        }

        public override void OnRegist() { }

        public override void OnFixedUpdate() { }
    }
}
