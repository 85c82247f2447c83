/*
 * Holds a formation's ID and level and resolves its table row from that pair.
 */
namespace Game.User
{
    public class FormationInfo
    {
        public FormationInfo()
        {

        }

		/// <summary> 진형 ID  </summary>
        public int FormationID
        {
            get;
            set;
        }

        /// <summary> 진형 레벨  </summary>
        public int FormationLevel
        {
            get;
            set;
        }

        /// <summary> 진형 Upgrade Cost   </summary>
        public int UpgradeCost
        {
            get
            {
                return 0;
            }
        }

        public Game.Table.Formation FormationData
        {
            get
            {
                // Looks the row up by ID and level on every read. Changing either property changes
                // the result.
                return Game.Table.Manager.Get<Game.Table.Formation>(this.FormationID, this.FormationLevel);
            }
        }
    }
}
