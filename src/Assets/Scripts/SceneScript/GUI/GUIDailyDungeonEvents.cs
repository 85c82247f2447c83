using UnityEngine;

using Game.GUI;

namespace Game.Lobby
{
    /// <summary>
    /// 데일리 던전 창의 입력 : 던전 선택, 선택한 던전의 출전 준비(스테이지 스타터)
    /// </summary>
    public class GUIDailyDungeonEvents : MonoBehaviour
    {
        // 던전 슬롯 (IntIndex 는 그 던전의 스테이지 번호)
        public void OnClickDungeonSlot()
        {
            IManager<LogicManager>.Instance.Get2<LogicDailyDungeon>().SelectDungeon(UIButton.current.GetComponent<IntIndex>().Index);
        }

        // 요일 토글 (IntIndex 는 요일) : 그 요일의 던전으로
        public void OnClickDayOfWeek()
        {
            IManager<LogicManager>.Instance.Get2<LogicDailyDungeon>().SetDailyDungeon(UIButton.current.GetComponent<IntIndex>().Index);
        }

        // 오늘 요일의 던전만 시작한다
        public void OnClickStart()
        {
            LogicDailyDungeon logic = IManager<LogicManager>.Instance.Get2<LogicDailyDungeon>();
            if (!logic.IsStartDungeon((int)SynchronizationTime.GetSysDate().DayOfWeek))
                return;
            LogicStageStarter.PushStageStarter(E_StageType.DAILYDUNGEON, logic.SelectedStageIndex, logic.SelectedStageIndex);
        }
    }
}
