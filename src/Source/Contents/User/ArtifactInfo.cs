/*
 * Client-side copy of one artifact's data. It can be filled from another instance or from a
 * Share.Packet.ArtifactInfo, and it tracks which batch and slot the artifact is equipped to.
 */
using Game;
using Game.UI;

namespace Game.User
{
	public class ArtifactInfo
	{
		public ArtifactInfo ()
		{
			ArtifactIndex = 0;
			ArtifactID = 0;
			ArtifactValue = 0;
        this.BatchIndex = 0;
        this.ArtifactSlot = 0;
    }

		public ArtifactInfo (ArtifactInfo info) 
		{
			RefreshInfo(info);
		}

		public ArtifactInfo (Share.Packet.ArtifactInfo info) 
		{
			RefreshInfo(info);
		}

		public long ArtifactIndex { get; set; }
		public int ArtifactID { get; set; }
		public int ArtifactValue { get; set; }
        public long BatchIndex { get; set; }
        public int ArtifactSlot { get; set; }

        public void RefreshInfo(ArtifactInfo info)
		{
			this.ArtifactIndex = info.ArtifactIndex;
			this.ArtifactID = info.ArtifactID;
			this.ArtifactValue = info.ArtifactValue;

            this.BatchIndex = info.BatchIndex;
            this.ArtifactSlot = info.ArtifactSlot;
		}
		
		/// <summary>
		/// The packet names its index field ArtifactIdx, which maps onto ArtifactIndex here; the
		/// other four fields copy across by matching name.
		/// </summary>
		public void RefreshInfo (Share.Packet.ArtifactInfo info) 
		{
			this.ArtifactIndex = info.ArtifactIdx;
			this.ArtifactID = info.ArtifactID;
			this.ArtifactValue = info.ArtifactValue;

            this.BatchIndex = info.BatchIndex;
            this.ArtifactSlot = info.ArtifactSlot;
		}

        /// <summary>
        /// Moves the artifact to another batch or slot without touching its index, ID or value.
        /// </summary>
        public void EquipChange(long newBatchIndex, int newArtifactSlot)
        {
            this.BatchIndex = newBatchIndex;
            this.ArtifactSlot = newArtifactSlot;
        }
    }
}
