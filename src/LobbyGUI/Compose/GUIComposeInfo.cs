/*
 * Fills one compose-list slot from a unit table row and an owned item, showing the icon, level,
 * IDs and a power-up badge. SetComposeinfo copies the table index into ItemIndex. SetAlpha
 * switches the slot between the normal and checked looks, keeping EXT_CheckLabel at "0" or "1" in
 * step with the check sprite and the dimming.
 */
using UnityEngine;

namespace Game.Lobby
{
	public class GUIComposeInfo : MonoBehaviour 
	{
		public UI2DSprite		EXT_Icon;

		public UILabel			EXT_Level;

		public UILabel			EXT_ItemIndex;

		public UILabel			EXT_TableIndex;

		public UILabel			EXT_CheckLabel;

		public UISprite			EXT_CheckSp;

		public UISprite			EXT_IconFrame;

		public UISprite			EXT_IconFrame2;

		public GameObject		EXT_PowerUpBack;

		public UILabel			EXT_PowerUpText;

		public int ItemIndex;


        public void Show()
        {
            if (gameObject.activeSelf) return;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            if (!gameObject.activeSelf) return;
            gameObject.SetActive(false);
        }

		public void SetComposeinfo(Game.User.DraderexItem draderex, Game.User.IItem item)
		{
            Game.Table.Unit data;
            data = Game.Table.Manager.Get<Game.Table.Unit>(item.Index());

			// When there is no table row for the index, every widget and ItemIndex keep their
			// previous values.
			if(data == null){return;}

			string icon = data.FaceName;
			EXT_Icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(icon);
			EXT_Level.text = draderex.Level.ToString();
            long ItemID = item.ID;
			EXT_ItemIndex.text = ItemID.ToString();
            int Tableindex = item.Index();
            EXT_TableIndex.text = Tableindex.ToString();
			EXT_CheckLabel.text = "0";

            if (EXT_PowerUpText)
            {
                // A zero power-up shows an empty label and hides the backing object; each of the
                // two widgets is skipped when unassigned.
                EXT_PowerUpText.text = (draderex.PowerUp) == 0 ? string.Empty : string.Format("{0}", draderex.PowerUp);
            }

            if (EXT_PowerUpBack)
            {
                EXT_PowerUpBack.SetActive(!(draderex.PowerUp == 0));
            }
            ItemIndex = Tableindex;
		}

		public void SetAlpha(bool bFlag )
		{

			if(bFlag == true)
			{
				EXT_CheckSp.gameObject.SetActive(false);
				EXT_CheckLabel.text = "0";
				EXT_Level.alpha = 1f;
				EXT_Icon.alpha = 1f;
				EXT_IconFrame.alpha = 1f;
                EXT_IconFrame2.alpha = 1f;

			}
			else
			{
				// A false argument shows the check sprite, sets the label to "1", fades the
				// widgets to 0.3 and hides the second frame at alpha 0.
				EXT_CheckSp.gameObject.SetActive(true);
				EXT_CheckLabel.text = "1";
				EXT_Level.alpha = 0.3f;
				EXT_Icon.alpha = 0.3f;
				EXT_IconFrame.alpha = 0.3f;
                EXT_IconFrame2.alpha = 0f;
			}
		}
	}
}
