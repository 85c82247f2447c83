/*
 * Fills a special-dungeon list entry with the end-time description, a type-specific second
 * description and a fixed remaining-time text. It also records the dungeon's index in an IntIndex
 * component on the same object.
 */
using System;
using UnityEngine;
using System.Globalization;
using Game.Table;
using Game.GUI;

namespace Game.Lobby
{
    public class GUITrialDungeon : MonoBehaviour
    {
        public UI2DSprite EXT_StageImage = null;
        public UILabel EXT_TitleName = null;
        public UILabel EXT_Description = null;
        public UILabel EXT_Description2 = null;
        public UILabel EXT_RemainTime = null;
        public UILabel EXT_Clear = null;

        public void InitData(SpecialDungeon dungeon)
        {
            string strDate = string.Empty;
            if (dungeon.IsSuddenlyDungeon())
            {
                // For the sudden type, End_time is parsed as a time span and shown as hours and
                // two-digit minutes, so 5 minutes prints as 05.
                TimeSpan time = TimeSpan.Parse(dungeon.End_time);
                strDate = string.Format(GameText.GetText(66)
                                                                            , time.Hours
                                                                            , time.Minutes.ToString("D2"));
            }
            else
            {
                // Other types join End_date and End_time with a space and parse the result exactly
                // as yyyyMMdd H:mm with the invariant culture; a string in any other layout makes
                // ParseExact throw.
                DateTime endtime = DateTime.ParseExact(string.Format("{0} {1}", dungeon.End_date, dungeon.End_time), "yyyyMMdd H:mm", CultureInfo.InvariantCulture);
                strDate = string.Format(GameText.GetText(67), endtime.Month, endtime.Day, endtime.Hour, endtime.Minute);
            }

            EXT_Description.text = strDate;

            // Stage types other than the three listed get an empty second description.
            switch (dungeon.Stage_type)
            {
                case SpecialDungeon.StageType.SuddenlyDungeon:
                    EXT_Description2.text = GameText.GetText(55403);
                    break;
                case SpecialDungeon.StageType.TrialDungeon:
                    EXT_Description2.text = GameText.GetText(55402);
                    break;
                case SpecialDungeon.StageType.EventDungeon:
                    EXT_Description2.text = GameText.GetText(55404);
                    break;
                default:
                    EXT_Description2.text = string.Empty;
                    break;
            }

            EXT_RemainTime.text = string.Format("1분 미만 남음");

            EXT_StageImage.sprite2D = null;

            // The IntIndex is added only when missing, so repeated calls reuse the same component.
            IntIndex idx = GetComponent<IntIndex>();
            if (idx == null)
            {
                idx = gameObject.AddComponent<IntIndex>();
            }
            idx.Index = dungeon.Index;
        }
    }
}
