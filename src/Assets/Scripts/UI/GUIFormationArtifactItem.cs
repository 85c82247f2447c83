/*
 * Displays one artifact slot of a formation. SetInfo looks the artifact up in the Artifact table
 * and shows its icon and description, or blanks the slot for null. SetEquip then uses the
 * resulting label text to decide whether the unequip button is shown.
 */
namespace Game
{
    using Game.SceneUtility;
    using Game.Table;
    using Game.User;
    using UnityEngine;

    public class GUIFormationArtifactItem : MonoBehaviour
    {
        public UILabel EXT_Text = null;
        public UI2DSprite EXT_Icon = null;
        public GameObject EXT_UnequipButton = null;
        public GameObject EXT_EquipSpr = null;

        public int slotNum = 0;
        public long ArtifactIndex = 0;

        public void SetEquip(bool IsEquip)
        {
            if (EXT_UnequipButton != null)
            {
                // The label is empty only after SetInfo(null), so an empty slot never offers the
                // unequip button; in equip mode every slot hides it.
                EXT_UnequipButton.SetActive(!IsEquip && !string.IsNullOrEmpty(EXT_Text.text));
            }

        }
        public void SetInfo(ArtifactInfo info)
        {
            if (info == null)
            {
                if (EXT_Icon != null)
                {
                    EXT_Icon.sprite2D = null;
                }
                if (EXT_Text != null)
                {
                    EXT_Text.text = string.Empty;
                }
                // Zero marks the slot as holding no artifact.
                ArtifactIndex = 0;
                return;
            }
            ArtifactIndex = info.ArtifactIndex;

            Artifact artifact = Manager.Get<Artifact>(info.ArtifactID);

            if (artifact == null)
            {
                Debug.LogError( info.ArtifactID );
                // ArtifactIndex is already updated at this point, while the icon and text keep
                // what the previous call set.
                return;
            }

            if (EXT_Icon != null)
            {
                EXT_Icon.sprite2D = IconResource.CreateIconSprite(artifact.IconRes);
            }
            if (EXT_Text != null)
            {
                // The table text is a format string whose first placeholder receives
                // ArtifactValue.
                EXT_Text.text = string.Format(GameText.GetText(artifact.DescriptionID), info.ArtifactValue);
            }
        }
    }
}
