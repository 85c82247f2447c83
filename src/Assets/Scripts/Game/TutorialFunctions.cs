/*
 * Drives the tutorial as a chain of callbacks, where each step either highlights one UI object
 * through LockOn or shows a dialogue through OnTalkDialog, and passes the next step as the
 * callback. LockOn attaches that callback to the button's onClick and records it in clearDelegate,
 * so ClearUI can empty it before the next highlight. Progress is written locally, in memory and to
 * the server by SaveTutorialStep, and GotoScene uses the stored step to pick where to resume.
 * Static state is shared across steps: selectCharacters is filled only by LoginComplete and is
 * read by LockItemButton and OnTalkDialog. getGachaID is set by UnlimitedGacha and sent by
 * GetUnlimitedGacha.
 */
using System;
using Action = System.Action;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Game.Network;
using Game.Lobby;
using Game.Table;
using Game.User;
using Game.Battle;
using static Share.Const_Tutorial;
using Share.Packet;
using CtoS = Share.Packet.CtoS;
using Inventory = Game.User.Inventory;
using Manager = Game.Table.Manager;
using Const_Int = Share.Const_IntegerValue.E_Type;
using Game.GUI;

namespace Game
{
    public class TutorialFunctions
    {
        /// <summary>
        /// Unit picked by the latest UnlimitedGacha roll; GetUnlimitedGacha sends whatever value is
        /// here, which is 0 before any roll.
        /// </summary>
        static int getGachaID = 0;
        /// <summary>
        /// Every click delegate attached by LockOn, so ClearUI can empty them and a highlighted
        /// button stops advancing the tutorial after the step moves on.
        /// </summary>
        static List<EventDelegate> clearDelegate = new List<EventDelegate>();
        /// <summary>
        /// Indexes from the SelectCharacter table, refilled by SelectCharacterIndex during
        /// LoginComplete; it stays empty until then, which leaves LockItemButton with nothing to
        /// match.
        /// </summary>
        static List<int> selectCharacters = new List<int>();

        #region globalFunction
        //로그인 완료후 튜토리얼 씬 진행 유도
        public static void LoginComplete()
        {
            // When the locally saved step is later in enum order than the server's, for example
            // local 5 against server 3, the local step is sent first and scene selection waits for
            // that packet to succeed. Otherwise the server value is used directly.
            Information userData = IManager<UserManager>.Instance.Get<Information>();
            SelectCharacterIndex();

            //유저에게 저장된 Step
            Share.Const_Tutorial.TUTORIAL_STEP tutorialSaveStep = LoadTutorialStep();

            if (userData.TutorialStep < tutorialSaveStep)
            {
                SaveTutorialStep(tutorialSaveStep, () =>
                {
                    GotoScene();
                });
            }
            else
            {
                GotoScene();
            }
        }

        //튜토리얼에 맞는 씬으로 이동
        public static void GotoScene()
        {
            Information userData = IManager<UserManager>.Instance.Get<Information>();
            // Finished users load all data and go to the lobby. The first two steps open the Login
            // or Tutorial scene without loading data. The five later steps load data and then call
            // GoLobby. Any step value not listed does nothing.
            if (userData.TutorialStep >= TUTORIAL_STEP.TUTORIAL_END)
            {
                SendAllDataRequest(() =>
                {
                    SceneBase.AddNext(10);
                    TORROVEL.SingleMonoBehaviour<SceneManager>.Instance.ChangeScene(E_Scene.Lobby, true);
                });
                return;
            }

            switch (userData.TutorialStep)
            {
                case TUTORIAL_STEP.TUTORIAL_START:
                    TORROVEL.SingleMonoBehaviour<SceneManager>.Instance.ChangeScene(E_Scene.Login, true);
                    break;
                case TUTORIAL_STEP.TUTORIAL_FIRST_DRADEREX:
                    TORROVEL.SingleMonoBehaviour<SceneManager>.Instance.ChangeScene(E_Scene.Tutorial, true);
                    break;
                case TUTORIAL_STEP.TUTORIAL_TUTORIAL_SCENE:
                    SendAllDataRequest(GoLobby);
                    break;
                case TUTORIAL_STEP.TUTORIAL_DRADEREX_UPGRADE:
                    SendAllDataRequest(GoLobby);
                    break;
                case TUTORIAL_STEP.TUTORIAL_DRADEREX_EVOLUTION:
                    SendAllDataRequest(GoLobby);
                    break;
                case TUTORIAL_STEP.TUTORIAL_SHOP_GACHA:
                    SendAllDataRequest(GoLobby);
                    break;
                case TUTORIAL_STEP.TUTORIAL_DRADEREX_SET_TEAM:
                    SendAllDataRequest(GoLobby);
                    break;
            }
        }

        private static void GoLobby()
        {
            SceneBase.AddNext(11);
            TORROVEL.SingleMonoBehaviour<SceneManager>.Instance.ChangeScene(E_Scene.Lobby, true);
        }

        /// <summary>
        /// 튜토리얼에 만 사용
        /// </summary>
        public static void SendAllDataRequest(NetworkRequestGroup.delOnAllSuccess successCall)
        {
            // The seven requests travel as one group, and successCall runs only when all of them
            // succeed. OnFinished does nothing on failure, so a failed request leaves the current
            // scene in place.
            NetworkRequestGroup RequestGroup = new NetworkRequestGroup();

            RequestGroup.AddRequest(new CtoS.UserBattleStatus());
            RequestGroup.AddRequest(new CtoS.InfoBatch());
            RequestGroup.AddRequest(new CtoS.InfoArtifact());
            RequestGroup.AddRequest(new CtoS.DraderexInfo());
            RequestGroup.AddRequest(new CtoS.InvenGetItems());
            RequestGroup.AddRequest(new CtoS.MailList());
            RequestGroup.AddRequest(new CtoS.InfinityTowerInfo());

            RequestGroup.OnAllSuccess = successCall;

            RequestGroup.OnFinished = (int successCount, int failedCount) =>
            {
                if (failedCount > 0)
                {
                    // 응답 실패인 경우..! OnNetworkClosing에서 확인해야할 것 같음.
                }
            };

            TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(RequestGroup, true);
        }
        #endregion

        #region TutorialScene
        public static void EndTutorialScene()
        {
            OnTalkDialog(18, LockDigivice);
        }

        //디지비스를 강조해주는 튜토리얼 진행 함수
        public static void LockDigivice()
        {
            // The whole upgrade section is one callback chain: Digivice button, dialogue 26,
            // selected unit, mix view, dialogue 30, compose material, compose button. Each link
            // runs when the previously highlighted button is clicked or the dialogue ends.
            LockOn("DGVice_Btn", OnDigiviceFirst, Arrow.Top);
        }

        //첫번째 디지비스 튜토리얼 진행 함수
        //디지몬 목록 강조, 디지몬 클릭 제한
        static void OnDigiviceFirst()
        {
            OnTalkDialog(26, LockSelectDraderex);
        }

        //디지몬 목록 강조
        static void LockSelectDraderex()
        {
            LockItemButton(selectCharacters, OnClickSelectLevelUp);
        }

        //해당 디지몬이 선택된 후 상세창 오른쪽 큰 그림 강조
        static void OnClickSelectLevelUp()
        {
            LockOn("5010_Mix", ComposeDialog, Arrow.Top);
        }

        //강조 후 컴포즈 버튼에 대한 설명 대화창 출력
        static void ComposeDialog()
        {
            OnTalkDialog(30, OnClickCompose);
        }

        //컴포즈 대상 디지몬 강조
        static void OnClickCompose()
        {
            GUICompose compose = IManager<GUIManager>.Instance.GetGUIElement<GUICompose>();
            GUIComposeGrid grid = compose.EXT_UICompose_Grid.GetComponent<GUIComposeGrid>();

            // Scans each grid entry for a child label "Mat_DraderexIndex", parses its text as an
            // inventory index, and highlights the first entry whose item matches the tutorial
            // level-up index. int.Parse throws on non-numeric label text, and with no match only
            // an error is logged, which stops the chain.
            foreach (GameObject AddObj in grid.ObjList)
            {
                Transform trans;

                for (int i = 0; i < AddObj.transform.childCount; i++)
                {
                    trans = AddObj.transform.GetChild(i);

                    if (trans.name == "Mat_DraderexIndex")
                    {
                        int index = int.Parse(trans.GetComponent<UILabel>().text);
                        Inventory draderexInventory = IManager<UserManager>.Instance.Get<Inventory>();
                        DraderexItem item = draderexInventory.GetItem(Share.E_Type.DRADEREX, index) as DraderexItem;

                        if (item != null && item.Index() == GameInt.GetInt((int)Const_Int.TUTORIAL_LEVELUP_DRADEREX_INDEX))
                        {
                            //드래그 스크롤 이후 인덱스 변경됐을수 있기떄문에 체크
                            GameUtil.CheckTutorialScrollDrag(AddObj);
                            LockOn(AddObj, OnDigiviceCompose);
                            return;
                        }
                    }
                }
            }

            Debug.LogError("Error : No Compose Draderex");
        }

        //컴포즈 버튼 강조
        static void OnDigiviceCompose()
        {
            LockOn("3113_ComposeBtn");
        }

        public static void ComposeEnd()
        {
            // Saving the step comes first, and the dialogue and EvolutionStart follow only after
            // the server accepts it. This path goes straight to EvolutionStart and skips the
            // GoEvolution and OnClickEvolution highlights.
            SaveTutorialStep(TUTORIAL_STEP.TUTORIAL_DRADEREX_UPGRADE, () => 
            {
                OnTalkDialog(32, () =>
                {
                    EvolutionStart();
                });
            });
        }
        #endregion

        #region 디지몬 진화
        public static void GoEvolution()
        {
            LockOn("DGVice_Btn", OnClickEvolution, Arrow.Top);
        }

        static void OnClickEvolution()
        {
            LockItemButton(selectCharacters, EvolutionStart);
        }

        static void EvolutionStart()
        {
                LockOn("5010_Evolution", OnEvolution, Arrow.Top);
        }

        static void OnEvolution()
        {
            // The icon object is looked up before the dialogue opens and is captured by the
            // closure, so the highlight after the dialogue targets that same button.
            GameObject iconObj = GameObject.Find("4090_IconFrame").GetComponentInChildren<UIButton>().gameObject;
            OnTalkDialog(36, () =>
            {
                LockOn(iconObj, OnClickIcon1, Arrow.Top);
            });
        }

        static void OnClickIcon1()
        {
            GUIEvolution evoInfo = IManager<GUIManager>.Instance.GetGUIElement<GUIEvolution>();
            LockOn(evoInfo.EXT_UIDraderexSelectUI.GetSlot(0), LockEvolutionButton, Arrow.Top);
        }

        static void LockEvolutionButton()
        {
            LockOn("3010_EvolutionButton");
        }

        public static void EvolutionEnd()
        {
            SaveTutorialStep(TUTORIAL_STEP.TUTORIAL_DRADEREX_EVOLUTION, () =>
            {
                OnTalkDialog(39, () =>
                {
                    LockOn("7010_CompleteButton", CloseDetail);
                });
            });
        }

        static void CloseDetail()
        {
            LockOn("540_HideDraderexDetail", CloseTeamSetting, Arrow.Left);
        }

        static void CloseTeamSetting()
        {
            TeamSetting teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();
            // The team setting is shown first, because GameObject.Find in LockOn returns only
            // active objects and its hide button must be found.
            teamSetting.Show();

            LockOn("540_HideTeamSetting", GoShop, Arrow.Left);
        }
        #endregion

        #region 상점 튜토리얼
        public static void GoShop()
        {
            LockOn("Shop_Btn", OnShopDialog, Arrow.Top);
        }

        static void OnShopDialog()
        {
            OnTalkDialog(46, () =>
            {
                LockOn("GUIBaseProduct");
            });
        }
        #endregion

        #region 가챠 튜토리얼
        public static void UnlimitedGacha()
        {
            ClearUI();

            GUIEggHatchAnimation eggHatch = IManager<GUIManager>.Instance.GetGUIElement<GUIEggHatchAnimation>();
            // Picks one row of the TutorialGacha table at random; Random.Range with int bounds
            // excludes the maximum, so every row can be chosen, while an empty table makes
            // gachaList[0] throw.
            TutorialGacha[] gachaList = Manager.GetTable<TutorialGacha>().Elements.Select(a=>(a.Value as TutorialGacha)).ToArray();
            TutorialGacha gacha = gachaList[UnityEngine.Random.Range(0, gachaList.Length)];
            getGachaID = gacha.UnitID;
            eggHatch.PlayOneHatchAnimation(gacha.UnitID, true, string.Empty);
        }

        public static void SelectGacha()
        {
            // The first action runs UnlimitedGacha again for a new random pick, clearing the
            // highlight first. The second action hides the hatch and sends the request for the
            // unit currently held in getGachaID.
            MessageBox.ShowOKCancel(GameText.GetText(8000101)
                , UnlimitedGacha, () => 
                {
                    GetUnlimitedGacha();
                }, 8000102, 8000103);
        }

        static void GetUnlimitedGacha()
        {
            GUIEggHatchAnimation eggHatch = IManager<GUIManager>.Instance.GetGUIElement<GUIEggHatchAnimation>();
            eggHatch.HideHatch();

            TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(new CtoS.TutorialGacha(getGachaID, 5), true);
        }

        public static void ReturnLobbyAfterShop()
        {
            //가챠누른 후 로비로 돌아올때  저장
            SaveTutorialStep(TUTORIAL_STEP.TUTORIAL_SHOP_GACHA, null, false);

            OnTalkDialog(49, () =>
            {
                LockOn("4910_Hide", GoLobbySecond);
            });
        }

        public static void GoLobbySecond()
        {
            LockOn("DGVice_Btn", () => 
            {
                OnTalkDialog(50, SelectGachaItem);
            });
        }

        //가챠 대상 디지몬 강조
        static void SelectGachaItem()
        {
            // Any unit from the gacha table counts, so LockItemButton highlights the first
            // inventory slot holding one of them, whichever unit was actually received.
            TutorialGacha[] gachaList = Manager.GetTable<TutorialGacha>().Elements.Select(a => (a.Value as TutorialGacha)).ToArray();
            List<int> draderexIndexList = gachaList.Select(a => a.UnitID).ToList();

            LockItemButton(draderexIndexList, () =>
            {
                LockOn("5010_DraderexSelectButton", OnFormmation);
            });
        }

        static void OnFormmation()
        {
            // The team position button is reached through a GUICharacterEventButton on a fixed
            // object name; if that object is missing, GameObject.Find returns null and this line
            // throws.
            GameObject teamSettingButton = GameObject.Find("1120_CharacterSettingButton 3").GetComponent<GUICharacterEventButton>().EXT_PositionSelectButton;

            LockOn(teamSettingButton, () =>
            {
                SaveTutorialStep(TUTORIAL_STEP.TUTORIAL_DRADEREX_SET_TEAM, () =>
                {
                    OnTalkDialog(51, ReturnLobbyAfterFormaion);
                });
            });
        }

        static void ReturnLobbyAfterFormaion()
        {
            LockOn("540_HideTeamSetting", GoBattle, Arrow.Left);
        }
        #endregion

        #region TutorialStage
        public static void GoBattle()
        {
            OnTalkDialog(52, () =>
            {
                LockOn("AdvStart_Btn", () =>
                {
                    LockOn("NewZoneIcon");
                });
            });
        }

        public static void TutorialZone()
        {
            LogicCyberworld cyberworld = IManager<LogicManager>.Instance.Get2<LogicCyberworld>();
            GameObject ZoneBtn = cyberworld.DrawTutorialStageZone();

            LockOn(ZoneBtn, OnStageStarter);
        }

        static void OnStageStarter()
        {
            LockOn("030_GameStart 1");
        }
        #endregion

        #region 전투 튜토리얼

        //스킬 사용 버튼 강조
        public static void LockUseSkill()
        {
            GameObject skillGui = GameObject.Find("UnitSkill1");
            GameObject skillBtn = null;

            // If several children are named UpButton, the last one found wins. If none is found,
            // skillBtn stays null and LockOn throws.
            foreach (var item in skillGui.GetComponentsInChildren<UIButton>())
            {
                if(item.gameObject.name == "UpButton")
                {
                    skillBtn = item.gameObject;
                }
            }

            //강조 중 게임이 진행되지 않게 처리
            float timeBackup = Time.timeScale;
            // Setting timeScale to 0 stops time-scaled updates while the skill button is
            // highlighted. The previous value is captured by the closure and restored on click,
            // before the highlight is cleared.
            Time.timeScale = 0.0f;

            LockOn(skillBtn, () =>
            {
                Time.timeScale = timeBackup;

                ClearUI();
            });
        }

        #endregion

        #region 튜토리얼 종료

        public static void EndTutorial()
        {
            Information userData = IManager<UserManager>.Instance.Get<Information>();
            // The early return keeps TnkAction and the final save from running again for a user
            // who has already finished.
            if(userData.TutorialStep == Share.Const_Tutorial.TUTORIAL_STEP.TUTORIAL_END)
            {
                return;
            }

            AndroidMgr.GetInstance().TnkAction();
            SceneBase.AddNext(10);  //SendAllDataRequest 호출하지 않음으로 로그인 로비 코드자체를 타지않으므로 인터페이스 미리 등록
            SaveTutorialStep(TUTORIAL_STEP.TUTORIAL_END, () => 
            {
                // IsLobby is false, so the dialogue skips the inventory lookup and shows an empty
                // unit name.
                OnTalkDialog(61, () =>
                {
                    LockOn("D_LobbyButton");
                }, false);
            });
        }

        #endregion

        #region Default Function
        //강조된 UI 해제
        public static void ClearUI()
        {
            // The stencil box is disabled and every recorded delegate is emptied, so earlier
            // highlighted buttons no longer trigger tutorial steps.
            GUITutorialStencilBox tutorialGUI = IManager<GUIManager>.Instance.GetGUIElement<GUITutorialStencilBox>();
            tutorialGUI.DisableTutorialBox();

            foreach (EventDelegate eventDele in clearDelegate)
            {
                eventDele.Clear();
            }
        }

        static void LockOn(string objectName, EventDelegate.Callback onClickMsg = null, Game.Battle.Arrow arrow = Game.Battle.Arrow.Top)
        {
            // GameObject.Find returns null for a missing or inactive object, and the GameObject
            // overload then throws at obj.GetComponent, so the named object must exist and be
            // active.
            GameObject obj = GameObject.Find(objectName);
            LockOn(obj, onClickMsg, arrow);
        }

        static void LockOn(GameObject obj, EventDelegate.Callback onClickMsg = null, Game.Battle.Arrow arrow = Game.Battle.Arrow.Top)
        {
            // The highlight uses the button's tween target widget if there is one, then the
            // object's own widget. With neither, no box is shown, but a button still receives the
            // click callback.
            UIWidget highUI = null;
            GUITutorialStencilBox tutorialGUI = IManager<GUIManager>.Instance.GetGUIElement<GUITutorialStencilBox>();
            UIButton btn = obj.GetComponent<UIButton>();
            
            if(btn != null)
            {
                if(onClickMsg != null)
                {
                    EventDelegate eventDele = new EventDelegate(onClickMsg);
                    btn.onClick.Add(eventDele);
                    clearDelegate.Add(eventDele);
                }

                if(btn.tweenTarget != null)
                {
                    highUI = btn.tweenTarget.GetComponent<UIWidget>();
                }
            }

            if(highUI == null)
            {
                highUI = obj.GetComponent<UIWidget>();
            }

            if (highUI != null)
            {
                tutorialGUI.EnableTutorialBox(highUI, arrow);
            }
        }

        public static void LockItemButton(List<int> listItem, EventDelegate.Callback onClickMsg)
        {
            GUIInventory inventory = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();

            // Only the first slot whose Index is in listItem is highlighted. When none matches, an
            // error is logged and onClickMsg never runs, which stalls the chain.
            foreach (GUIItemInfo info in inventory.SlotList.Values.ToArray())
            {
                if (listItem.Contains(info.Index))
                {
                    LockOn(info.gameObject, onClickMsg);
                    return;
                }
            }

            Debug.LogError("Error : No Start Draderex");
        }
        #endregion

        #region [튜토리얼 진행도 저장]
        public static Share.Const_Tutorial.TUTORIAL_STEP LoadTutorialStep()
        {
            return (TUTORIAL_STEP)SaveData.Instance.GetInt("TUTORIAL_STEP");
        }

        /// <summary>
        /// 현재 튜토리얼 단계를 세이브합니다.
        /// </summary>
        public static void SaveTutorialStep(TUTORIAL_STEP step, Action callbackPacket, bool IsPacketSend = true)
        {
            // The local save and the in-memory step change before the packet is sent, so both stay
            // updated even if the request fails.
            SaveData.Instance.SetInt("TUTORIAL_STEP", (int)step);
            Information userData = IManager<UserManager>.Instance.Get<Information>();

            userData.TutorialStep = step;

            if (!IsPacketSend)
            {
                return;
            }

            NetworkRequestGroup DataRequest = new NetworkRequestGroup();
            DataRequest.AddRequest(new CtoS.TutorialSetStep((int)step));

            // callbackPacket is invoked only when the request succeeds, and so may be null only
            // when IsPacketSend is false.
            DataRequest.OnAllSuccess = () =>
            {
                callbackPacket();
            };

            DataRequest.OnFinished = (int successCount, int failedCount) =>
            {
                if (failedCount > 0)
                {
                    // 응답 실패인 경우..! OnNetworkClosing에서 확인해야할 것 같음.
                }
            };

            TORROVEL.SingleMonoBehaviour<Http>.Instance.Send(DataRequest, true);
        }

        public static void OnTalkDialog(int talkIndex, Action callback, bool IsLobby = true)
        {
            Information userData = IManager<UserManager>.Instance.Get<Information>();
            Game.Battle.SceneDialogue battleDialog = IManager<LogicManager>.Instance.Get<Game.Battle.SceneDialogue>();
            // ClearUI runs first, so any earlier highlight and its click callback are removed
            // while the dialogue is shown.
            ClearUI();
            string draderexName = string.Empty;

            if (IsLobby)
            {
                GUIInventory inventory = IManager<GUIManager>.Instance.GetGUIElement<GUIInventory>();

                // Every slot is scanned without stopping, so when several inventory slots hold
                // selectable characters, the last match supplies the name.
                foreach (GUIItemInfo info in inventory.SlotList.Values.ToArray())
                {
                    GUIItemInfo backupInfo = info;
                    if (selectCharacters.Contains(backupInfo.Index))
                    {
                        draderexName = Game.SceneUtility.ItemText.GetName(Share.E_Type.DRADEREX, backupInfo.Index);
                    }
                }
            }

            battleDialog.Show();
            battleDialog.CreateDialogue(talkIndex, callback, userData.NickName, draderexName);
        }

        private static void SelectCharacterIndex()
        {
            // Clearing first keeps repeated logins from adding the same indexes twice.
            selectCharacters.Clear();

            Action<SelectCharacter> selectCharacterInfo = (SelectCharacter dat) =>
            {
                selectCharacters.Add(dat.Index);
            };

            Manager.Foreach<SelectCharacter>(selectCharacterInfo);
        }
        #endregion

        /// <summary>
        /// Ignores msg and always returns the fixed frame name "TutorialFrame".
        /// </summary>
        public static string OnHttpErrorAction(string msg)
        {
            return "TutorialFrame";
        }
    }
}
