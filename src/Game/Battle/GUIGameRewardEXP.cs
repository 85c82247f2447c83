/*
 * Result panel with one preset slot per unit; each slot shows icons, levels, name, grade stars and
 * an experience bar. OnBegin hides the panel and every slot. AddDraderex fills and activates the
 * slot at an index and records whether that unit levelled up. Show then plays a level-up effect at
 * each flagged slot. The grid helpers let outside code read the cell width and move the grid
 * horizontally.
 */
using UnityEngine;
using Game.User;
using Game.Table;
using Game.SceneUtility;
using Share;

namespace Game.Battle
{
    /// <summary>
    /// 보상 경험치 트랜스폼.
    /// </summary>
    public class GUIGameRewardEXP : GameGUIIElement
    {
        public const int DRADEREX_ID = 0;

        public GUIGameRewardEXPDraderex[] EXT_Draderexs;

        public UIGrid EXT_Grid;

        public override void OnBegin()
        {
            Hide();

            transform.localPosition = Vector3.zero;
            foreach (GUIGameRewardEXPDraderex draderex in EXT_Draderexs)
            {
                draderex.gameObject.SetActive(false);
            }
        }

        public override void Show()
        {
            base.Show();
            ShowLevelUpEffect();
        }

        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {
        }

        public void AddDraderex(int index, int level, int diffEXP, float expRatio, bool isLevelUP, DraderexItem draderexItem, UnitLevel levelData)
        {
            // index must be within EXT_Draderexs; slots that are never filled stay hidden from
            // OnBegin.
            GUIGameRewardEXPDraderex draderex = EXT_Draderexs[index];
            draderex.gameObject.SetActive(true);

            // The property icon list is indexed by the unit property's integer value.
            draderex.EXT_Property_Icon.sprite2D = draderex.EXT_UnitPropertyList[(int)draderexItem.Data.UnitProperty];
            draderex.EXT_Face_Icon.sprite2D = IconResource.CreateIconSprite(draderexItem.Type, draderexItem.Index());
            draderex.EXT_Strengthen_Level.text = draderexItem.StrengthenLevel.ToString();
            draderex.EXT_Unit_Level.text = draderexItem.Level.ToString();
            draderex.EXT_Unit_Name.text = GameText.GetText(draderexItem.Data.NameStringIndex);

            SetGrade(draderex, draderexItem);

            draderex.EXT_EXPProgress.SetValue(expRatio);
            // Read by Show through ShowLevelUpEffect, so slots must be filled before Show is
            // called.
            draderex.EXT_IsLevelUp = isLevelUP;
        }

        private void ShowLevelUpEffect()
        {
            for(int i = 0; i < EXT_Draderexs.Length; ++i)
            {
                GUIGameRewardEXPDraderex draderex = EXT_Draderexs[i];

                // The slot index doubles as the effect index, and the effect is placed at the
                // slot's local position.
                if(draderex.EXT_IsLevelUp)
                {
                    RenderStageState state = IManager<GameRenderManager>.Instance.Get<RenderStageState>();
                    state.PlayLevelUp(i, draderex.transform.localPosition);
                }
            }
        }
     
        /// <summary>
        /// 등급을 설정한다.
        /// </summary>
        private void SetGrade(GUIGameRewardEXPDraderex uiExpDraderex, DraderexItem draderexItem)
        {
            // All stars are turned off first, then the first N are turned on, so grade 3 lights
            // stars 0 to 2. The grade must not exceed the number of star objects.
            for (int i = 0; i < uiExpDraderex.EXT_Now_Grade_Start.Length; i++)
            {
                uiExpDraderex.EXT_Now_Grade_Start[i].gameObject.SetActive(false);
            }

            int draderexGrade = GradeExtends.ToInt(draderexItem.Data.EvGrade);

            for (int i = 0; i < draderexGrade; i++)
            {
                uiExpDraderex.EXT_Now_Grade_Start[i].gameObject.SetActive(true);
            }
        }

        public float GetWidthTerm()
        {
            return EXT_Grid.cellWidth;
        }

        public float GetGridX()
        {
            return EXT_Grid.transform.localPosition.x;
        }

        public void SetGridXPosition(float x)
        {
            // Only x changes; y and z are kept.
            Vector3 position = EXT_Grid.transform.localPosition;
            position.x = x;
            EXT_Grid.transform.localPosition = position;
        }

        /// <summary>
        /// 인덱스에 해당하는 캐릭터 원래 위치.
        /// </summary>
        public Vector3 GetSlotPosition(int index)
        {
            return EXT_Draderexs[index].transform.localPosition;
        }    
    }
}
