/*
 * Shows one material slot. SetIcon stores the material index and sets its icon. SetEmptyMaterial
 * records the flag and shows the fog when the material is not empty, or hides it when empty. The
 * fog is toggled only once an index above zero has been set. Clear resets the icon, index, flag
 * and fog.
 */
using UnityEngine;

using Game.SceneUtility;

namespace Game.Lobby
{
	public class EvolutionMaterial : MonoBehaviour
	{
		public UI2DSprite EXT_Icon;
		public GameObject EXT_Fog;

		private int m_index;
		private bool m_isEmpty;

		public void SetIcon(int index)
		{
			if (index == 0)
			{
				EXT_Icon.sprite2D = null;
			}
			m_index = index;
			EXT_Icon.sprite2D = IconResource.CreateIconSprite(Share.E_Type.MATERIAL, index);
		}

		public void SetEmptyMaterial(bool isEmpty)
		{
			m_isEmpty = isEmpty;

			if (0 >= m_index)
			{
				return;
			}

			if (isEmpty == false)
			{
				ShowFog();
			}
			else
			{
				HideFog();
			}
		}

		public bool IsEmpty
		{
			get
			{
				return m_isEmpty;
			}
		}

		private void ShowFog()
		{
			if (EXT_Fog.activeSelf == true)
			{
				return;
			}

			EXT_Fog.SetActive(true);
		}

		public void Clear()
		{
			EXT_Icon.sprite2D = null;
			m_index = 0;
			m_isEmpty = false;

			HideFog();
		}

		private void HideFog()
		{
			if (EXT_Fog.activeSelf == false)
			{
				return;
			}
			EXT_Fog.SetActive(false);
			
		}
	}
}
