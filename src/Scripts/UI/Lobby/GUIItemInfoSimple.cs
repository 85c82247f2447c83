/*
 * A compact item cell that always clears itself before filling. Clearing nulls the icon and hides
 * the level and grade widgets; filling then sets the icon, ID and Index, and for DRADEREX units
 * also shows a level label. Widgets are used without null checks here, so EXT_icon, EXT_Level,
 * EXT_levelText and EXT_Grade must all be assigned.
 */
using UnityEngine;
using System;

namespace Game.Lobby
{
    public class GUIItemInfoSimple : MonoBehaviour
    {
        public UISprite EXT_Grade;

        // 아이템들의 이미지
        public UI2DSprite EXT_icon;
        //레벨
        public UILabel EXT_levelText;

        public GameObject EXT_Level;

        public Share.E_Type Type { get; set; }
        public long ID { get; set; }
        public int Index { get; set; }

        protected void ShowGrade()
        {
        }

        /// <summary>
        /// Skips the call when the grade sprite is already hidden.
        /// </summary>
        private void HideGrade()
        {
            if (!EXT_Grade.gameObject.activeSelf)
                return;
            EXT_Grade.gameObject.SetActive(false);
        }


        public void SetInfo(Game.User.IItem item)
        {
            ClearInfo();

            Type = item.Type;

            if (Type == Share.E_Type.DRADEREX)
            {
                SetDraderexInfo(item);
            }
            else
            {
                SetItemInfo(item);
            }
        }

        private void SetDraderexInfo(Game.User.IItem item)
        {
            Game.User.DraderexItem draderexItem = item as Game.User.DraderexItem;

            // The icon is looked up by the unit's table index in Data rather than by item.Index().
            EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(item.Type, draderexItem.Data.Index);

            if (EXT_Level.activeSelf == false)
                OnLevel(); // 레벨을 보이게 한다.

            // Level 12 is shown as "LV.12".
            EXT_levelText.text = "LV." + draderexItem.Level.ToString();

            ID = draderexItem.ID;
            Index = draderexItem.Data.Index;
            ShowGrade();
        }

        /// <summary>
        /// For other items the level widget stays hidden, because SetInfo has already called
        /// ClearInfo.
        /// </summary>
        private void SetItemInfo(Game.User.IItem item)
        {
            ID = item.ID;
            Index = item.Index();
            EXT_icon.sprite2D = Game.SceneUtility.IconResource.CreateIconSprite(item.Type, item.Index());
        }

        protected void OnLevel()
        {
            EXT_Level.SetActive(true);
        }

        private void OffLevel()
        {
            EXT_Level.SetActive(false);
        }

        // 데이터 지우기
        public virtual void ClearInfo()
        {
            EXT_icon.sprite2D = null;
            OffLevel();
            HideGrade();
        }
    }
}
