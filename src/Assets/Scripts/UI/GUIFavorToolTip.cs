/*
 * Shows a tooltip with an item's name and description, taken from the Item table by index. Its
 * visibility is tracked in a flag, so repeated ShowTooltip calls do nothing until HideTooptip
 * resets the flag. SetTooptipInfo fills the text and places the inner object at a height derived
 * from its argument.
 */
namespace Game.Lobby
{
    using Game.SceneUtility;
    using Game.Table;
    using UnityEngine;

    public class GUIFavorToolTip : GameGUIIElement
    {
        public GameObject EXT_GameObject;
        public UILabel EXT_ItemName;
        public UILabel EXT_ItemDesc;

        public int  ItemIndex;

        private bool m_bVisible;

        public override void OnBegin()
        {
            // The element is pinned to this fixed local position once, when it begins.
            Vector3 toolportPos = new Vector3( 68.4f , 153.3f , 0.0f );
            gameObject.transform.localPosition = toolportPos;            
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        public void ShowTooltip()
        {
            // Without this flag check, each repeated call would reactivate both objects.
            // HideTooptip clears the flag on every call, so the next show always goes through.
            if (!m_bVisible)
            {
                m_bVisible = true;

                EXT_GameObject.SetActive(true);
                gameObject.SetActive(true);
            }
        }

        public void HideTooptip()
        {
            EXT_GameObject.SetActive(false);

            m_bVisible = false;

            gameObject.SetActive(false);
        }

        public void SetTooptipInfo( int nIndex , float fHeight)
        {        
            // The world position is reset first, so the final height depends only on fHeight and
            // not on any earlier call. For example, fHeight 1.0 gives y = 0 + 1.0 + 0.35 = 1.35.
            EXT_GameObject.transform.position = Vector3.zero;

            Item item = Manager.Get<Item>(nIndex);

            EXT_ItemName.text   = GameText.GetText(item.NameStringIndex);
            EXT_ItemDesc.text   = GameText.GetText(item.DescStringIndex);

            Vector3 newPosition = EXT_GameObject.transform.position;
            newPosition.y   = EXT_GameObject.transform.position.y + fHeight;
            newPosition.y   = newPosition.y + 0.35f;
            EXT_GameObject.transform.position = newPosition;

            string mass = "EXT_GameObject.transform.position.y =" + EXT_GameObject.transform.position.y;
        }        
    }
}
