/*
 * Defines three components for formation screens. GUIFormationInfo shows one formation's icon,
 * name and description with a selected or unselected background. GUITeamFormation tags formation
 * objects with their index, fills the selectors from the user's BatchList and highlights the
 * chosen formation. BatchIndex holds a plain int index.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;
using Game.User;
using Game.SceneUtility;
using Game.GUI;

namespace Game.Lobby
{
	public class GUIFormationInfo : MonoBehaviour
	{
		public UI2DSprite EXT_Formation;
		public UI2DSprite EXT_SelectBackground;
		public UI2DSprite EXT_UnSelectBackground;
		public UILabel EXT_FormationName;
		public UILabel EXT_FormationOption;
		
		public void SetFormationInfo(int formationIndex, int nameIndex, int descIndex)
		{
			EXT_Formation.sprite2D = IconResource.CreateFormationIconSprite(formationIndex);
			EXT_FormationName.text = GameText.GetText(nameIndex);
			EXT_FormationOption.text = GameText.GetText(descIndex);
		}

		public void SetSelectFormation(bool isSelect)
		{
			// Exactly one of the two backgrounds is active at any time.
			EXT_SelectBackground.gameObject.SetActive(isSelect);
			EXT_UnSelectBackground.gameObject.SetActive(isSelect ? false : true);
		}
	}

	public class GUITeamFormation : MonoBehaviour
	{
		public GameObject[] EXT_Formation;
		public GameObject[] EXT_SelectFormation;
		public GameObject EXT_SelectFormationButton;
		public GUIFormationSelect[] EXT_FormationSelect;
		/// <summary>
		/// Keyed by formation index. UpdateFormation marks as selected only the entry whose key
		/// matches.
		/// </summary>
		private Dictionary<int, GUIFormationInfo> m_formationInfoList = new Dictionary<int, GUIFormationInfo>();

		public void Create()
		{
			// The loop runs over EXT_SelectFormation's length but indexes EXT_Formation, so
			// EXT_Formation must be at least as long. Each object gets an IntIndex holding its
			// position.
			for(int i = 0; i < EXT_SelectFormation.Length; i++)
			{
				IntIndex cardIndex = EXT_Formation[i].AddComponent<IntIndex>();
				cardIndex.Index = i;
			}
		}

		public void UpdateFormatinInfo()
		{
			BatchList batchList = IManager<UserManager>.Instance.Get<BatchList>();
			// Selector i receives the formation of type i from BatchList.
			for(int i = 0; i < EXT_FormationSelect.Length; i++)
				EXT_FormationSelect[i].SetFormationInfo(batchList.GetFormationByType(i));
		}

		public void UpdateFormation(int selectIndex)
		{
			foreach(KeyValuePair<int, GUIFormationInfo> kvp in m_formationInfoList)
			{
				if(selectIndex == kvp.Key)
				{
					kvp.Value.SetSelectFormation(true);
				}
				else
				{
					kvp.Value.SetSelectFormation(false);
				}
			}
		}

		public void SelectFormation(int formationIndex)
		{
			// Activates only the marker at formationIndex. An index outside the array hides every
			// marker.
			for(int i = 0; i < EXT_SelectFormation.Length; i++)
			{
				if(formationIndex == i)
				{
					EXT_SelectFormation[i].SetActive(true);
				}
				else
				{
					EXT_SelectFormation[i].SetActive(false);
				}
			}

			// The button is optional and, when assigned, is shown after any selection.
			if(EXT_SelectFormationButton != null)
				EXT_SelectFormationButton.SetActive(true);
		}
	}

	public class BatchIndex : MonoBehaviour
	{
		int m_index;
		public int Index
		{
			get{ return m_index;}
			set{m_index = value;}
		}
	}
}
