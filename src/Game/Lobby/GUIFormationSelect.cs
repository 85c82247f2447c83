/*
 * Fills one formation summary entry from a BatchInfo. It shows the formation level, the gold cost
 * of the next level from the Formation table, the formation name, and the icons of the artifacts
 * placed in the batch's slots.
 */
namespace Game.Lobby
{
    using UnityEngine;
    using Game.User;
    using Game.Table;
    using Game.GUI;
    using Manager = Game.Table.Manager;

    public class GUIFormationSelect : MonoBehaviour
    {
        public UILabel level;
        public UILabel cost;
        public UILabel ForName;
        public UI2DSprite[] iconSpr;


        /// <summary>
        /// Holds text IDs for formation names, indexed by formation type 0 to 3.
        /// </summary>
        private static int[] FormationString = { 21, 22, 23, 24 };
        public void SetFormationInfo(BatchInfo info)
        {
            Formation curFormation  = Manager.Get<Formation>(info.FormationType, info.FormationLevel);
            Formation nextFormation = Manager.Get<Formation>(info.FormationType, info.FormationLevel + 1);
            
            level.text              = info.FormationLevel.ToString();

            // The cost shown is RequirGold of the next level's row, so at level 3 it comes from
            // the level 4 row. A fixed text replaces it when no such row exists.
            if( nextFormation != null )
                cost.text               = nextFormation.RequirGold.ToString();
            else
                cost.text               = GameText.GetText(709);

            // Types outside 0 to 3 show the raw number instead of a name.
            if (info.FormationType < 0 || info.FormationType > 3)
                ForName.text            = info.FormationType.ToString();
            else
                ForName.text            = GameText.GetText(FormationString[info.FormationType]);

            ArtifactList artifacts = IManager<UserManager>.Instance.Get<ArtifactList>();
            // Icon i shows the artifact in slot i of this batch. An empty slot, an unknown ID or
            // an empty icon name each clear the sprite.
            for (int i = 0; i < iconSpr.Length; i++)
            {
                ArtifactInfo artifactInfo = artifacts.GetArtifact(info.BatchIndex, i);
                if (artifactInfo == null)
                    iconSpr[i].sprite2D = null;
                else
                {
                    Artifact artifactInfo_table = Manager.Get<Artifact>(artifactInfo.ArtifactID);
                    if (artifactInfo_table == null || string.IsNullOrEmpty(artifactInfo_table.IconRes))
                        iconSpr[i].sprite2D = null;
                    else
                        iconSpr[i].sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(artifactInfo_table.IconRes);
                }
            }
        }
    }

}
