/*
 * Stores one batch's index together with its formation type and level. RefreshInfo updates only
 * the formation pair, so the index changes only through the BatchIndex property.
 */
using Game;
using Game.UI;

namespace Game.User
{
    public class BatchInfo
    {
        private long batchIndex;

        public BatchInfo()
        {
            this.BatchIndex = 0;
            this.FormationType = 0;
            this.FormationLevel = 0;
        }

        /// <summary>
        /// Passes the formation pair to RefreshInfo, so both update paths set those two fields in
        /// the same way.
        /// </summary>
        public BatchInfo(long index, int type, int level)
        {
            this.BatchIndex = index;
            RefreshInfo(type, level);
        }

        public long BatchIndex
        {
            get { return batchIndex; }
            set { this.batchIndex = value; }
        }
        public int FormationType { get; set; }
        public int FormationLevel { get; set; }

        public void RefreshInfo(int type, int level)
        {
            this.FormationType = type;
            this.FormationLevel = level;
        }
    }
}
