/*
 * Shows a box with three numeric labels. ShowBox writes the hp, attack and defence values, moves
 * the element to its parent's origin, then activates the UI set. Hide only deactivates that set
 * and leaves the labels as they are.
 */
namespace Game.Lobby
{
    using Game.SceneUtility;
    using Game.Table;
    using UnityEngine;

    public class GUIFavorBox : GameGUIIElement
    {
        public GameObject EXT_UISet;

        public UI2DSprite EXT_Icon;
        public UILabel EXT_NumberLabel;
        public UILabel EXT_ItemName;
        public UILabel EXT_ItemDesc;

        public void ShowBox( int hp, int attack, int defence )
        {
            SetItems(hp, attack, defence);
            gameObject.transform.localPosition = Vector3.zero;
            EXT_UISet.gameObject.SetActive(true);
        }

        public override void Hide()
        {
            EXT_UISet.gameObject.SetActive(false);
        }

        public override void OnBegin()
        {
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        /// <summary>
        /// Each value fills a label whose name suggests other content: hp goes to the name label,
        /// attack to the description label and defence to the number label.
        /// </summary>
        public void SetItems(int hp, int attack, int defence)
        {
            EXT_ItemName.text   = hp.ToString();
            EXT_ItemDesc.text   = attack.ToString();
            EXT_NumberLabel.text= defence.ToString();
        }

        public void Clear()
        {
        }
    }
}
