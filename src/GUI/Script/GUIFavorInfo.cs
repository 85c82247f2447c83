/*
 * Fills one row of a favor-item list from a draderex, an item table row and the owned item, and
 * tracks a check mark on it. SetFavorinfo writes the icon and labels, stores ItemID and ItemIndex
 * for callers, and dims the row when the draderex's love points divided by 100 exceed the item's
 * Value_2. It always clears the check state, so ShowCheckMark must be called after it to turn the
 * mark on.
 */
using UnityEngine;
using Share;

namespace Game.GUI
{
	public class GUIFavorInfo : MonoBehaviour {

		public UI2DSprite EXT_Icon;
		public UILabel    EXT_Name;
		public UILabel    EXT_Count;
		public UILabel	  EXT_index;
		public UILabel	  EXT_enable;
		public UILabel    EXT_tableindex;
		public UISprite   EXT_Frame;
		public GameObject EXT_Check;

		public int ItemID;
		public int ItemIndex;
		public bool IsCheck;

		public void Show()
		{
			if (gameObject.activeSelf == true)
			{
				return;
			}
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			if (gameObject.activeSelf == false)
			{
				return;
			}
			gameObject.SetActive(false);

		}

		public void ShowCheckMark(bool bShow)
		{
			EXT_Check.SetActive(bShow);
			IsCheck = bShow;
		}

		public void SetFavorinfo(User.DraderexItem draderex, Table.Item itemObj, User.IItem item)
		{			
			string iconPath = itemObj.IconName;
			EXT_Icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(iconPath);

			EXT_Name.text = (itemObj.Value_2.ToString() + GameText.GetText(70104)); 
			EXT_Count.text = "+" + itemObj.Value_1;
			int id = (int)item.ID;
			EXT_index.text = id.ToString(); 
			int index = item.Index();
			EXT_tableindex.text = index.ToString(); 

			// Integer division: 250 love points give 2. Against a Value_2 of 2, the test 2 > 2
			// fails and the row stays at full alpha. Against a Value_2 of 1, the row is dimmed to
			// 0.4 and EXT_enable reads "0".
			int nowFav = draderex.LovePoint/100;
			
			SetAlpha(nowFav > itemObj.Value_2);

			ItemID = id;
			ItemIndex = index;

			IsCheck = false;

			EXT_Check.SetActive(false);
		}

		private void SetAlpha(bool bFlag)
		{

			if (bFlag)
			{
				EXT_enable.text = "0";

				EXT_Icon.alpha = 0.4f;
				EXT_Name.alpha = 0.4f;
				EXT_Count.alpha = 0.4f;

				SetChildAlpha(EXT_Frame, 0.4f);
			}
			else
			{
				EXT_enable.text = "1";

				EXT_Icon.alpha = 1f;
				EXT_Name.alpha = 1f;
				EXT_Count.alpha = 1f;

				SetChildAlpha(EXT_Frame, 1f);
			}

		}
	
		/// <summary>
		/// Only direct children of the frame are changed, and only those carrying a UISprite.
		/// Deeper descendants and children without a UISprite keep their alpha.
		/// </summary>
		private void SetChildAlpha(UISprite source, float value)
		{			
			for(int i=0; i < source.transform.childCount; ++i)
			{
				Transform Child = source.transform.GetChild(i);

				UISprite item = Child.GetComponent<UISprite>();
				if (item != null)
				{
					item.alpha = value;
				}
			}
		}
	}
}
