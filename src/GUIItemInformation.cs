/*
 * Item detail panel that fills an icon, name and description from an IItem and keeps that item's
 * ID and type. Clear blanks the same three widgets again.
 */
namespace Game.Lobby
{
    using UnityEngine;
    using Game.SceneUtility;
    using Game.User;

    public class GUIItemInformation : MonoBehaviour
    {
        public UI2DSprite EXT_ItemIcon;
        public UILabel EXT_ItemName;
        public UILabel EXT_ItemInfoText;
        public UILabel EXT_SellButtonText;

        private long m_itemId = 0;
        private Share.E_Type m_itemType;

        public void SetItemInfo( IItem item )
        {
            m_itemId = item.ID;
            m_itemType = item.Type;
            EXT_ItemIcon.sprite2D = IconResource.CreateIconSprite( item.Type, item.Index() );
            EXT_ItemName.text = GameText.GetText( item.GetNameStringIndex() );
            EXT_ItemInfoText.text = GameText.GetText( item.GetDescStringIndex() );
        }
		
		/// <summary>
		/// Clear leaves m_itemId, m_itemType and the sell button text as they were.
		/// </summary>
		public void Clear()
		{
			EXT_ItemIcon.sprite2D = null;
            EXT_ItemName.text = string.Empty;
            EXT_ItemInfoText.text = string.Empty;
		}

        void Start()
        {
            // The sell button label is set once when the component starts, not once per item.
            EXT_SellButtonText.text = "판매";
        }
    }
}
