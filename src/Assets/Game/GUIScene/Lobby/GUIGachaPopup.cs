/*
 * Fills a gacha popup's egg display: SetEggInfo loads the icon sprite from a path, looks up the
 * name text by index and picks the grade sprite, while SetActiveReductionPointButton shows or
 * hides the reduction-point button and the sale box together.
 */
using UnityEngine;
using Games;
using Share;

namespace Game.Lobby
{
    public class GUIGachaPopup : MonoBehaviour
    {
        public UI2DSprite EXT_EggIcon;
        public UISprite EXT_EggGrade;
        public UILabel EXT_EggName;
        public GameObject EXT_ReductionPointButton;
        public GameObject EXT_SaleGachBox;

        public void SetEggInfo(string iconPath, int nameIndex, E_DraderexGrade evolGrade)
        {
            EXT_EggIcon.sprite2D = Game.SceneUtility.SpriteResource.Generate(iconPath);
            EXT_EggName.text = GameText.GetText(nameIndex);
            EXT_EggGrade.spriteName = Game.SceneUtility.SpriteResource.GetGradeSprite(evolGrade);
        }

        public void SetActiveReductionPointButton(bool isActive)
        {
            EXT_ReductionPointButton.SetActive(isActive);
            EXT_SaleGachBox.SetActive(isActive);
        }

    }
}
