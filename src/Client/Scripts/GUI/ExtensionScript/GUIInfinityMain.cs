/*
 * Lays out the infinity tower screen around the player's progress. UpdateStageInfo reads the stage
 * list and last cleared stage from InfinityTownInfo, centers one GUIInfinityBox on the next floor
 * to challenge, and fills the EXT_StageList tiles with the floors above and below it. Show runs
 * that layout before activating the screen and starts the background skeleton's idle loop. The
 * point label follows InfinityPoint changes through a callback registered in OnBegin. A tower
 * reset, sent after a carat cost check, is answered by the server's reset packet, whose handler
 * rebuilds the layout; Start registers that handler, OnEnd removes it and OnDestroy removes every
 * registered handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Game.GUI;
using Game.User;
using Game.Table;
using Game.Network;
using Share;
using Action = System.Action;

namespace Game.Lobby
{
    public class GUIInfinityMain : GameGUIIElement
    {
        public List<GameObject> EXT_StageList = null;
        public UILabel EXT_InfinityPointLabel = null;
        public GUIInfinityBox EXT_CenterBox = null;

        public SkeletonAnimation EXT_BackGroud = null;
        public bool IsGotoMarket = false;

        void Start()
        {
            this.AddPacketReceiveEvent<Share.Packet.StoC.InfinityTowerReset>("/InfinityTower/Reset", OnRecvPacketUpdate);
        }

        void OnRecvPacketUpdate()
        {
            UpdateStageInfo();
        }

        public override void Show()
        {
            // The screen is activated only when the layout succeeded; on failure its active state
            // is left as it was.
            if (true == UpdateStageInfo())
            {
                gameObject.SetActive(true);
            }

            if (EXT_BackGroud)
            {
                // The skeleton is reset and updated after its data asset is swapped, so the
                // looping idle animation on track 0 plays from the new asset.
                EXT_BackGroud.skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>("Data/GUI/Effect/tower_SkeletonData.asset");
                EXT_BackGroud.Reset();
                EXT_BackGroud.Update();
                EXT_BackGroud.state.SetAnimation(0, "idle", true);
            }
        }

        public override void Hide()
        {
            IManager<LogicManager>.Instance.PopGameLogic();
        }

        static Action acb = null;
        static Action acc = null;

        public override void OnBegin()
        {
            Game.User.Information pInfo = IManager<UserManager>.Instance.GetInformation();
            // Every later InfinityPoint change calls UpdateInfinityPoint, which keeps the label
            // current while the screen is open.
            pInfo.SetActionInformationValue(E_InformationType.InfinityPoint, UpdateInfinityPoint);
            IsGotoMarket = false;
        }
        void OnDestroy()
        {
            AllRemovePacketReceiveEvent();
        }
        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
            RemovePacketReceiveEvent("/InfinityTower/Reset", OnRecvPacketUpdate);
        }

        public void ClickTeamSetting()
        {
            LogicDigiVice.PushDigiVice(eTeamUseType.TS_INFINITY);
        }

        public void ClickGotoExchageMarket()
        {
            // Exchage market 
            LogicMarket.PushMarket(E_ShopType.EXCHANGE_SHOP, 0);
            // title image 
            LogicMainLobby pLogicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            pLogicMainLobby.ShowSceneInfo((int)GUIInformation.E_SceneString.SCENESTRING_INFINITY_MARKET, (int)GUIInformation.E_Scene_Part.SCENE_PART_SUB);
            // Cleared again in OnBegin.
            IsGotoMarket = true;
        }

        void UpdateInfinityPoint()
        {
            if (null == EXT_InfinityPointLabel)
                return;

            Game.User.Information pInfo = IManager<UserManager>.Instance.Get<Game.User.Information>();
            // The custom format ##,## turns 0 into an empty string, so zero is written out by
            // hand; 12345 reads X 12,345.
            if (pInfo.InfinityPoint == 0)
            {
                EXT_InfinityPointLabel.text = "X 0";
            }
            else
            {
                EXT_InfinityPointLabel.text = string.Format("X {0:##,##}", pInfo.InfinityPoint);
            }
        }

        void GotoRubyShop()
        {
            //go ruby market
            LogicMarket.PushMarket(E_ShopType.MAINSHOP, 1);
        }
        public void ClickInfinityReset()
        {
            // Once the day has rolled over, no reset is sent; confirming the message returns to
            // the title scene.
            if (Information.IsPassedToDay())
            {
                GUI.MessageBox.ShowOK("날짜가 변경되었습니다. 로그인후 다시 시도해주세요", () => { SceneManager.Instance.ChangeScene(E_Scene.Title, true); });
                return;
            }

            InfinityTownInfo mCurTownInfo = IManager<UserManager>.Instance.Get<InfinityTownInfo>();

            var ResetTable = Game.Table.Manager.Get<IntegerValue>(62);
            // The cost grows linearly with the resets already used: with a row value of 50 and
            // mResetCount 2 it is 50 + 2 × 50 = 150 carats.
            int needcarat = ResetTable.Value + (mCurTownInfo.mResetCount * ResetTable.Value);

            Game.User.Information pUserInfo = IManager<UserManager>.Instance.Get<Game.User.Information>();
            if (pUserInfo.Carat < needcarat)
            {
                // With too few carats, the dialog offers the main shop instead of the reset.
                GUI.MessageBox.ShowOKCancel(GameText.GetText(621), GotoRubyShop, null);
                return;
            }

            string strMsg = string.Format(GameText.GetText(622), mCurTownInfo.mResetCount, needcarat);

            Action okcallback = () =>
            {
                // The reset is sent only from the confirmation's OK; the server's
                // InfinityTowerReset reply reaches OnRecvPacketUpdate, which redraws the floors.
                TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new Share.Packet.CtoS.InfinityTowerReset(), true, null);
            };
            GUI.MessageBox.ShowOKCancel(strMsg, okcallback, null);
        }

        public bool UpdateStageInfo()
        {
            // With no tile list assigned it returns false without touching anything, and Show then
            // leaves the screen inactive.
            if (null == EXT_StageList)
                return false;

            Game.User.Information pInfo = IManager<UserManager>.Instance.Get<Game.User.Information>();
            if (pInfo.InfinityPoint == 0)
            {
                EXT_InfinityPointLabel.text = "X 0";
            }
            else
            {
                EXT_InfinityPointLabel.text = string.Format("X {0:##,##}", pInfo.InfinityPoint);
            }


            InfinityTownInfo mCurTownInfo = IManager<UserManager>.Instance.Get<InfinityTownInfo>();
            List<SpecialDungeon> stageTable = mCurTownInfo.GetInfinityStageData();

            if (stageTable.Count == 0)
            {
                Debug.LogError("InfinityStageData Zero!!");
                return false;
            }

            int CurChallengeInfinityDunIndex = mCurTownInfo.mClearStageIndex;
            int nTableSize = stageTable.Count;
            int focusidx = 0;

            //none clear, so focus to 1f
            if (mCurTownInfo.mClearStageIndex == 0)
            {
                CurChallengeInfinityDunIndex = stageTable[0].StageID;
            }



            //focus to stage_table
            var curData = stageTable.Find((dun) => dun.StageID == CurChallengeInfinityDunIndex);
            if (curData == null)
            {
                Debug.LogError(string.Format("Infinity Dungeon Invalid StageIndex = {0}", CurChallengeInfinityDunIndex));
                Hide();

                return false;
            }

            // focusidx is the list position of the last cleared stage, or of the first stage when
            // nothing is cleared yet.
            focusidx = stageTable.IndexOf(curData);

            var InfinityTable = Game.Table.Manager.Get<Game.Table.Stage>(CurChallengeInfinityDunIndex);
            // Only an untouched tower keeps the focus on its first floor; otherwise the focus
            // moves one floor past the cleared one.
            if (InfinityTable.ReqStage == 0 && mCurTownInfo.mClearStageIndex == 0)
            {
                //시작이면 그대로 ..
                EXT_CenterBox.SetDugeonInfo(CurChallengeInfinityDunIndex, false, focusidx + 1);
            }
            else
            {
                //깬것 다음단계1개로 이동
                int nNextFocus_idx = focusidx + 1;
                // When the cleared stage is already the last in the list there is no next floor,
                // so the cleared floor stays centered and marked open.
                if (nNextFocus_idx >= nTableSize)
                {
                    //unClearable front stage
                    EXT_CenterBox.SetDugeonInfo(stageTable[focusidx].StageID, true, focusidx + 1);
                }
                else
                {
                    //digable next stage container
                    focusidx = nNextFocus_idx;
                    EXT_CenterBox.SetDugeonInfo(stageTable[focusidx].StageID, false, focusidx + 1);

                }


            }

            // Example with 10 stages and the third cleared: focusidx becomes 3 and the center
            // shows floor 4. Slots 0 to 3 get list positions 7, 6, 5 and 4 (floors 8 to 5), slots
            // from 4 on get positions 2, 1 and 0 (floors 3 to 1), and any further slots are
            // hidden.
            int forward_idx = focusidx + 4;
            int backword_idx = focusidx - 1;

            for (int i = 0; i < EXT_StageList.Count; i++)
            {
                if (null == EXT_StageList[i])
                    continue;

                GUIInfinityBox Element = EXT_StageList[i].GetComponent<GUIInfinityBox>();

                if (null == Element)
                {
                    EXT_StageList[i].gameObject.SetActive(false);
                    continue;
                }


                // The first four slots show floors ahead of the focus, closed, counting down
                // toward it; a position past the end of the list hides the slot.
                if (i < 4)
                {
                    if (forward_idx >= nTableSize)
                    {
                        Element.gameObject.SetActive(false);
                    }
                    else
                    {
                        // forward
                        Element.SetDugeonInfo(stageTable[forward_idx].StageID, false, forward_idx + 1);
                    }

                    forward_idx--;
                }
                else
                {
                    // The remaining slots show floors behind the focus marked open, so clicking
                    // them does nothing; once the start of the list is passed, the slots are
                    // hidden.
                    if (backword_idx < 0)
                    {
                        Element.gameObject.SetActive(false);
                    }
                    else
                    {
                        // backword
                        Element.SetDugeonInfo(stageTable[backword_idx].StageID, true, backword_idx + 1);
                    }

                    backword_idx--;
                }
            }
            return true;
        }
    }
}
