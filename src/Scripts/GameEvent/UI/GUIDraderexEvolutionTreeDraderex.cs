/*
 * Holds one draderex node of a tree. SetDraderex stores the draderex and material indices and sets
 * the draderex icon, and the read-only properties expose both values.
 */
using UnityEngine;

using Game.SceneUtility;

namespace Game.Lobby
{
	public class EvolutionTreeDraderex : MonoBehaviour
	{
		public UI2DSprite EXT_Icon;

		private int m_draderexIndex;
		private int m_materialIndex;
		
		public int DraderexIndex
		{
			get
			{
				return m_draderexIndex;
			}
		}

		public int MaterialIndex
		{
			get
			{
				return m_materialIndex;
			}
		}

		public void SetDraderex(int index, int materialIndex)
		{
			m_draderexIndex = index;
			m_materialIndex = materialIndex;
			EXT_Icon.sprite2D = IconResource.CreateIconSprite(Share.E_Type.DRADEREX, index);
		}

		/// <summary>
		/// Resets only the draderex index and the icon, so MaterialIndex keeps its last value.
		/// </summary>
		public void Clear()
		{
			m_draderexIndex = 0;
			EXT_Icon.sprite2D = null;
		}

		
	}

}
