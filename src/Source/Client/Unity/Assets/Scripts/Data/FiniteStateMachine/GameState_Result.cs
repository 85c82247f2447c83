/*
 * Shows the end-of-battle screen and reports the outcome to the server. SetResult has to be called
 * before entry, because a forced exit or an unset result goes straight to Exit, marked
 * ET_FORCE_EXIT. PvP opens the PvP reward panel and sends PvPEnd with the PvP token. Other modes
 * open the reward panel and send InfinityTowerEnd or StageEnd, depending on the stage type. For
 * the infinity tower, UpdateGameResult runs once the server's reply arrives and sets the panel's
 * buttons again.
 */
using System.Collections.Generic;
using Game.Battle;
using Game.GUI;
using Game.User;
using Share;
using UnityEngine;

namespace Game
{
    /// GameState_Result.
    /// 게임 : 전투 결과 상태 (승리/패배/나가기에 따라 결과 화면을 띄운다)
    public class GameState_Result : GameState
    {
        public enum eResultType
        {
            NONE = 0,
            WIN,                    // PVP 결과 화면의 승리
            LOSE,                   // PVP 결과 화면의 패배
            BATTLE_WIN,
            BATTLE_LOSE,
            BATTLE_FORCE_EXIT,      // 전투 중 나가기
        }

        public const string USER_EXP_GAGE_SOUND = "Data/Sound/Effect/Result_ExpGage.wav";
        public const string GET_REWARD_SOUND = "Data/Sound/Effect/Result_GetReward.wav";

        // 로비가 돌아와서 보는 결과: 보상을 받았는가, 가방이 가득 차 우편으로 갔는가
        public static bool InventoryWasFullRefreshMail = false;
        /// <summary>
        /// Static, so both values outlive this state and can still be read after the scene changes
        /// to the lobby.
        /// </summary>
        public static bool IsRewardItem = false;

        private eResultType m_result = eResultType.NONE;

        public GameState_Result(PVEBase ModeBaseClass)
            : base((int)State.Result)
        {
            m_ModeBaseClass = ModeBaseClass;
        }

        public eResultType Result
        {
            get { return m_result; }
        }

        public void SetResult(eResultType result)
        {
            m_result = result;
        }

        public override void Initialize()
        {
            m_result = eResultType.NONE;
        }

        public override void OnMessage(string Message, params object[] p)
        {
        }

        public override void Uninitialize()
        {
            base.Uninitialize();
        }

        public override void OnEnter()
        {
            base.OnEnter();

            // 결과가 나면 자동 진행과 배속을 멈춘다
            TimeController.Instance.SetTimeScale(1f);

            GUIManager guiManager = IManager<GUIManager>.Instance;
            GUIGamePanel gamePanel = guiManager.GetGUIElement<GUIGamePanel>();
            if (gamePanel)
                gamePanel.Hide();

            if (m_result == eResultType.BATTLE_FORCE_EXIT || m_result == eResultType.NONE)
            {
                // The Exit state is fetched from the same machine and marked as a forced exit
                // before it becomes the next goal.
                GameState_Exit exitState = GetFSM().GetState(State.Exit) as GameState_Exit;
                exitState.SetExitTraceType(GameState_Exit.eExitTrace.ET_FORCE_EXIT);
                GetFSM().NextStateGoalID = (int)State.Exit;
                return;
            }

            // WIN and BATTLE_WIN both count as a victory, so the rest of this method works for PvP
            // and stage results alike.
            bool isWin = (m_result == eResultType.BATTLE_WIN || m_result == eResultType.WIN);

            if (m_ModeBaseClass.GetModeType() == Const_GameMode.E_GameMode.PVP)
            {
                Information information = IManager<UserManager>.Instance.Get<Information>();
                GUIGamePVPReward pvpReward = guiManager.GetGUIElement<GUIGamePVPReward>();
                // The panel starts with the stored PVPPoint, zero gained, and that same point as
                // the result; only the server's reply changes these numbers.
                pvpReward.SetRewardData(isWin ? eResultType.WIN : eResultType.LOSE,
                                        information.PVPPoint, 0, information.PVPPoint);
                pvpReward.UpdateUI();
                pvpReward.Show();
                // PvP: 서버에 결과를 보내고, 얻은 점수를 결과 화면에 보인다(PVPPacket.OnPvPEnd)
                Network.Http.Instance.Send(new Share.Packet.CtoS.PvPEnd(IManager<Relation.Manager>.Instance.mPvPToken, isWin), true, null);
                return;
            }

            Reward reward = IManager<LogicManager>.Instance.Get<Reward>();
            GUIGameReward uiReward = guiManager.GetGUIElement<GUIGameReward>();
            uiReward.Show();
            if (isWin)
            {
                reward.Show();
            }
            else
            {
                uiReward.ShowFailed();
            }
            // Buttons are enabled only on a win. For the infinity tower, UpdateGameResult sets
            // them again when the server replies.
            uiReward.SetButtonEnable(isWin);

            // 무한의 탑: 층의 결과와 팀의 남은 체력을 보낸다(InfinityPacket.InfinityTowerEnd)
            // 그 밖의 스테이지: 서버에 결과를 보내고, 받은 보상을 결과 화면에 보인다(StagePacket.OnStageEnd)
            Relation.Manager relation = IManager<Relation.Manager>.Instance;
            if (relation.StageType == E_StageType.INFINITYTOWER)
                Network.Http.Instance.Send(new Share.Packet.CtoS.InfinityTowerEnd { StageIndex = relation.PVEStageIndex, Token = relation.InfinityToken, IsClear = isWin, InfinityTowerDraderexHpList = GetInfinityHPList() }, true, null);
            else
                Network.Http.Instance.Send(new Share.Packet.CtoS.StageEnd(relation.PVEStageIndex, relation.GetPvEToken(), isWin), true, null);

            // 튜토리얼 전투의 끝: 튜토리얼 종료 단계를 저장하고 로비 버튼을 가리킨다
            TutorialFunctions.EndTutorial();
        }

        // 무한의 탑 팀의 드라덱스마다 남은 체력의 누적 피해 비율 (쓰러진 드라덱스는 전투에서 빠져 체력 0)
        private List<Share.Packet.InfinityTowerDraderexHpInfo> GetInfinityHPList()
        {
            List<Share.Packet.InfinityTowerDraderexHpInfo> hpList = new List<Share.Packet.InfinityTowerDraderexHpInfo>();
            Team team = IManager<UserManager>.Instance.Get<Team>();
            // Reads the selected infinity team and walks its five slots. Slot i is paired with
            // actor i of the friendly handler, so both must use the same slot order.
            int teamIndex = team.GetSelectTeamIndex(Lobby.eTeamUseType.TS_INFINITY);
            for (int i = 0; i < 5; i++)
            {
                DraderexItem draderex = team.GetDraderex(Lobby.eTeamUseType.TS_INFINITY, teamIndex, i);
                // Empty slots add nothing, so the list may hold fewer than five entries.
                if (draderex == null)
                    continue;
                Actor actor = m_ModeBaseClass.Friendly.GetActor<Actor>(i);
                Status status = actor == null ? null : actor.GetElement<Status>();
                // A missing actor or status is sent as HP 0 with a max of 1.
                hpList.Add(new Share.Packet.InfinityTowerDraderexHpInfo { DraderexID = draderex.ID, HP = InfinityTownInfo.ConvertInfinityAccRatio(status == null ? 0f : status.HP, status == null ? 1f : status.HPMax) });
            }
            return hpList;
        }

        // 무한의 탑: 서버가 결과(점수, 골드, 체력)를 확정하면 결과 화면의 버튼을 연다
        public void UpdateGameResult(Share.Packet.StoC.InfinityTowerEnd packet)
        {
            GUIGameReward uiReward = IManager<GUIManager>.Instance.GetGUIElement<GUIGameReward>();
            uiReward.SetNoneClickBox(false);
            // Buttons open only for BATTLE_WIN; the packet's contents are not read here.
            uiReward.SetButtonEnable(m_result == eResultType.BATTLE_WIN);
        }

        public override void OnLeave()
        {
            base.OnLeave();
        }

        public override void UpdateState(float deltaTime)
        {
            base.UpdateState(deltaTime);
        }
    }
}
