/*
 * Shows a fill level by switching on the leading part of a list of hexagon children gathered from
 * up to three UIGrids. Awake interleaves the grids' children index by index (middle, then left,
 * then right) into one list and hides them all. SetValue hides everything again and activates the
 * first rounded rate × count entries, so the fill grows across the three grids together.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.GUI
{
	public class ProgressHexagon : MonoBehaviour
	{
		const int MAX = 3;
		public UIGrid[] m_hexagons = new UIGrid[MAX];


		private int Count
		{
			get
			{
				return m_list.Count;
			}
		}

		private List<Transform> m_list = new List<Transform>();

		/// <summary>
		/// rate : (0.0~1.0)
		/// </summary>
		/// <param name="rate"></param>
		public void SetValue(float rate)
		{
			AllHide();
			// Example: with 9 hexagons and rate 0.5, 4.5 rounds to 4, because Mathf.RoundToInt
			// rounds halves to even. Rate must stay within 0–1, since ShowHexa indexes the list
			// directly.
			int count = Mathf.RoundToInt(Count * rate);
			ShowHexa(count);
		}

		private void ShowHexa(int count)
		{
			for (int i = 0; i < count; ++i)
			{
				m_list[i].gameObject.SetActive(true);
			}
		}

		private void AllHide()
		{
			for (int i = 0; i < m_list.Count; ++i)
			{
				m_list[i].gameObject.SetActive(false);
			}
		}

		private void Awake()
		{
			List<Transform> left = null;
			List<Transform> right=null;

			// Slot 0 is always read, so the middle grid must be assigned; the left and right grids
			// may be null.
			UIGrid middle = m_hexagons[0].GetComponent<UIGrid>();
			List<Transform> middleList = middle.GetChildList();

			if (null != m_hexagons[1])
			{
				UIGrid l = m_hexagons[1].GetComponent<UIGrid>();
				left = l.GetChildList(); 
			}

			if (null != m_hexagons[2])
			{
				UIGrid r = m_hexagons[2].GetComponent<UIGrid>();
				right = r.GetChildList(); 
			}

			// The loop runs only as many times as the middle grid has children, so extra left or
			// right children are never collected.
			for (int i = 0, length = middle.GetChildList().Count; i < length; ++i)
			{
				Transform midTr = middleList[i];
				m_list.Add(midTr);

				if (null != left && left.Count > i)
				{
					Transform leftTr = left[i];
					m_list.Add(leftTr);
				}

				if (null != right && right.Count > i)
				{
					Transform rightTr = right[i];
					m_list.Add(rightTr);
				}
			}

			AllHide();
		}
	
	}
}
