/*
 * Fills one evolution entry of the collection with a unit's icon and localized name, both looked
 * up by the table index.
 */
using UnityEngine;

using Game.SceneUtility;
using Game.Table;

namespace Game.Lobby
{
    /// <summary>
    /// 도감 진화표의 진화 후 드라덱스 하나 : 아이콘과 이름
    /// </summary>
    public class GUICollectionEvolInfo : MonoBehaviour
    {
        public UI2DSprite EXT_Icon;
        public UILabel EXT_Name;

        public void SetEvolInfo(int draderexIndex)
        {
            Unit unit = Manager.Get<Unit>(draderexIndex);
            // An index missing from the Unit table leaves the icon and name as they were.
            if (unit == null)
                return;

            EXT_Icon.sprite2D = IconResource.CreateIconSprite(Share.E_Type.DRADEREX, draderexIndex);
            EXT_Name.text = GameText.GetText(unit.NameStringIndex);
        }
    }
}
