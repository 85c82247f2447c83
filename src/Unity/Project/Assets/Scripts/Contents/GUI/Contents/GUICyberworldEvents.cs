using UnityEngine;

using Game.GUI;
using Game.User;
using Game.Table;
using Manager = Game.Table.Manager;

namespace Game.Lobby
{
    /// <summary>
    /// 월드맵(GUICyberworld)과 스테이지 존(GUIStageZone)의 버튼 이벤트
    /// </summary>
    public class GUICyberworldEvents : MonoBehaviour
    {
        private const int LOCK_STAGE_TEXT = 623;     // 이전 스테이지를 먼저 클리어 하세요

        // 눌린 버튼의 번호 (IntIndex)
        private int CurrentIndex()
        {
            IntIndex index = UIButton.current.GetComponent<IntIndex>();
            return index.Index;
        }

        // 월드의 섹션 버튼 : 그 섹션의 스테이지 존으로
        public void OnClickSectionButton()
        {
            OpenStageZone(CurrentIndex(), false);
        }

        // 새로 열린 섹션 버튼 : 열림 연출과 함께 스테이지 존으로
        public void OnClickNewSectionButton()
        {
            OpenStageZone(CurrentIndex(), true);
        }

        private void OpenStageZone(int sectionIndex, bool isNew)
        {
            LogicCyberworld logic = IManager<LogicManager>.Instance.Get2<LogicCyberworld>();
            logic.IsNewSectionAni = isNew;
            logic.CurrentSectionIndex = sectionIndex;
            logic.SetZoneType(LogicCyberworld.ZoneType.StageZone);
        }

        // 난이도 표시 : 난이도 버튼 목록을 연다
        public void OnClickDifficultOpen()
        {
            IManager<LogicManager>.Instance.Get2<LogicCyberworld>().ToggleDifficultOpen();
        }

        // 난이도 버튼 (IntIndex 는 난이도) : 그 난이도로 월드(또는 스테이지 존)를 다시 그린다
        public void OnClickDifficult()
        {
            LogicCyberworld logic = IManager<LogicManager>.Instance.Get2<LogicCyberworld>();
            logic.DifficultSelect(CurrentIndex());
            logic.DifficultRedraw();
        }

        // 월드맵 앞의 재료(요일) 던전 버튼 : 오늘 요일의 데일리 던전으로 (LobbyFrame 의 데일리 컨텐츠처럼)
        public void OnClickMaterialButton()
        {
            LogicDailyDungeon.PushDailyDungeon((int)SynchronizationTime.GetSysDate().DayOfWeek);
        }

        // 스테이지 존의 스테이지 : 열린 스테이지면 출전 준비(스테이지 스타터), 잠긴 스테이지는 거절
        public void OnClickStageList()
        {
            int stageIndex = CurrentIndex();
            if (IsLockStage(stageIndex))
            {
                MessageBox.ShowConfirm(GameText.GetText(LOCK_STAGE_TEXT));
                return;
            }
            LogicStageStarter.PushStageStarter(E_StageType.NORMAL, 0, stageIndex);
        }

        // 클리어 했거나 선행 스테이지를 클리어 한 스테이지만 열려 있다
        public static bool IsLockStage(int stageIndex)
        {
            Stage stage = Manager.Get<Stage>(stageIndex);
            if (stage == null)
                return true;
            Information information = IManager<UserManager>.Instance.GetInformation();
            if (information.ClearMaps.ContainsKey(stageIndex))
                return false;
            return stage.ReqStage != 0 && !information.ClearMaps.ContainsKey(stage.ReqStage);
        }
    }
}
