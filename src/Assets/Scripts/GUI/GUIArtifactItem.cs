/*
 * Drives one artifact slot in a list. SetInfo fills the icon, name and description from the
 * Artifact table row for an ArtifactInfo and remembers the artifact's index. SetFormation and
 * SetMix switch which action buttons and shade the slot shows for the formation and mix screens.
 * Every widget is null-checked, so a prefab may leave any of them unassigned.
 */
using Game.User;
using Game.Table;
using Game.OpCode;
using Game.SceneUtility;
using UnityEngine;

namespace Game
{
	public class GUIArtifactItem : MonoBehaviour
	{
        public GameObject EXT_Shadow;

        public UILabel EXT_Name;
        public UILabel EXT_Text;
        public UI2DSprite EXT_Icon;

        public GameObject EXT_SellButton;
        public GameObject EXT_MixButton;
        public GameObject EXT_EquipButton;
        public GameObject EXT_SelectButton;

        /// <summary>
        /// Copied from the info only after the table lookup in SetInfo succeeds; a failed lookup
        /// leaves the previous value.
        /// </summary>
        public long ArtifactIndex;

        public void SetFormation(bool IsEquip)
        {
            if (EXT_Shadow != null)
            {
                EXT_Shadow.SetActive(!IsEquip);
            }

            if (EXT_SellButton != null)
            {
                EXT_SellButton.SetActive(true);
            }

            if (EXT_MixButton != null)
            {
                EXT_MixButton.SetActive(true);
            }

            if (EXT_EquipButton != null)
            {
                EXT_EquipButton.SetActive(true);
                // The equip button stays visible either way and only its UIButton is switched, so
                // a non-equipable slot shows the button but does not react to clicks; this expects
                // the object to carry a UIButton.
                EXT_EquipButton.GetComponent<UIButton>().enabled = IsEquip;
            }

            if (EXT_SelectButton != null)
            {
                EXT_SelectButton.SetActive(false);
            }
        } 
        /// <summary>
        /// Mix mode hides all three action buttons and shows the select button only when IsEnable
        /// is true, while the shadow marks the opposite case.
        /// </summary>
        public void SetMix(bool IsEnable)
        {
            if (EXT_Shadow != null)
            {
                EXT_Shadow.SetActive(!IsEnable);
            }

            if (EXT_SellButton != null)
            {
                EXT_SellButton.SetActive(false);
            }

            if (EXT_MixButton != null)
            {
                EXT_MixButton.SetActive(false);
            }

            if (EXT_EquipButton != null)
            {
                EXT_EquipButton.SetActive(false);
            }

            if (EXT_SelectButton != null)
            {
                EXT_SelectButton.SetActive(IsEnable);
            }
        }

        public Artifact SetInfo(ArtifactInfo info)
        {
            var artifactTable = Manager.Get<Artifact>(info.ArtifactID);
            // When the table row is missing, the ID is logged and null is returned before any
            // field or widget changes, so callers must treat null as failure.
            if (artifactTable == null)
            {
                Debug.LogError(info.ArtifactID);
                return null;
            }
            ArtifactIndex = info.ArtifactIndex;
            if (EXT_Icon != null)
            {
                EXT_Icon.sprite2D = IconResource.CreateIconSprite(artifactTable.IconRes);
            }
            if (EXT_Name != null)
            {
                EXT_Name.text = GameText.GetText(artifactTable.NameID);
            }
            if (EXT_Text != null)
            {
                // The description text is a format string whose {0} takes ArtifactValue, e.g. a
                // text "Attack +{0}%" with value 15 shows "Attack +15%".
                EXT_Text.text = string.Format(GameText.GetText(artifactTable.DescriptionID), info.ArtifactValue);
            }

            return artifactTable;
        }

    }
}
