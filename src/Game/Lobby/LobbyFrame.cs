/*
 * Root of the lobby scene. On awake it registers the lobby GUI panels, binds render helpers to
 * scene objects found by name and adds the lobby logic components, then pushes the main lobby
 * logic and starts the lobby music. Start sends the initial requests and handles pending result
 * flags. Update watches for the calendar day to change and, once its conditions hold, asks the
 * player to refresh user data from the server. OnNextContents turns a numeric content type and two
 * parameters into the logic screens to open: stage zones, stage starters, trial dungeons, infinity
 * mode, daily dungeons or PvP.
 */
using UnityEngine;
using System;
using Share;
using Game.GUI;
using Game.User;
using Game;
using Game.Table;
using Game.Network;
using static Share.Const_Tutorial;
using TORROVEL;
using Action = System.Action;
using Manager = Game.Table.Manager;

namespace Game.Lobby
{
	public class LobbyFrame : SceneBase
	{
		public int EXT_PVPStageIndex = 0;

		#region GameLogic
		public override void OnAwake()
		{
			SceneBase.IsInLobby = true;

			string graphicsDeviceName = SystemInfo.graphicsDeviceName;
			Http.Instance.SetSendErrActionDelegate(new Func<string, string>(OnHttpErrorAction));

			float startTime = Time.realtimeSinceStartup;

			//로비 UI 초기화
			//로비 GUI붙이기
			IManager<GUIManager>.Instance.AddGUIElement<GUIInventoryContents>		("900_InventoryContents");
			IManager<GUIManager>.Instance.AddGUIElement<GUIInventory>				("4000_Inventory");
			IManager<GUIManager>.Instance.AddGUIElement<GUITeamSetting>				("1100_TeamSetting");
			IManager<GUIManager>.Instance.AddGUIElement<GUIEvolutionAnimation>		("7000_EvolutionAnimation");
			IManager<GUIManager>.Instance.AddGUIElement<GUIAchievement>				("2900_Achievement");
			IManager<GUIManager>.Instance.AddGUIElement<GUIJalriviaLogin>				("10501_Jalrivia");
			IManager<GUIManager>.Instance.AddGUIElement<GUIGameOption>              ("10500_Option");
			IManager<GUIManager>.Instance.AddGUIElement<GUICoupon>                  ("10501_coupon");
			IManager<GUIManager>.Instance.AddGUIElement<Game.Battle.GUITutorialStencilBox>("1000000_TutorialStencilBox");
			IManager<GUIManager>.Instance.AddGUIElement<GUIGooglePlayBoard>("7500_GooglePlayOption");
			IManager<GUIManager>.Instance.AddGUIElement<GUIEggHatchAnimation>		("7000_HatchAnimation");

			GameRenderManager grm = IManager<GameRenderManager>.Instance;
			// Each render helper is bound to the scene object with the given name; GameObject.Find
			// returns null when no active object has that name.
			grm.Add<RenderEvolution>(GameObject.Find("EvolutionUnit"));
			grm.Add<RenderHatch>(GameObject.Find("HatchAnimation"));
			grm.Add<RenderDraderexDetailUnit>(GameObject.Find("DraderexDetailUnit"));
			grm.Add<RenderFavor>(GameObject.Find("RenderFavorUnit"));
			grm.Add<RenderCompose>(GameObject.Find("RenderCompose"));
			grm.Add<RenderStageMap>(GameObject.Find("RenderStageMap"));
			grm.Add<RenderCollection>(GameObject.Find("RenderCollectionUnit"));

			IManager<LogicManager>.Instance.Add<PvPInformation>();
			IManager<LogicManager>.Instance.Add<Inventory>();
			IManager<LogicManager>.Instance.Add<InventoryContents>();
			IManager<LogicManager>.Instance.Add<TeamSetting>();
			IManager<LogicManager>.Instance.Add<Game.Battle.SceneDialogue>();

			// The PvP stage index set in the Inspector is passed on to the relation manager.
			IManager<Relation.Manager>.Instance.PVPStageIndex = EXT_PVPStageIndex;

			//로비 메인부터 시작
			IManager<LogicManager>.Instance.PushGameLogic<LogicMainLobby>(true);

			//로비 BGM 재생
			Sound.Player.BGM(Sound.E_Type.BGM_LOBBY);
		}

		void Start()
		{
			LogicMail logicMail = IManager<LogicManager>.Instance.Get2<LogicMail>();
			if (logicMail.CheckSubscriptionRewardMail())
			{
			}

			LogicRollingNoticePopUp logicRN = IManager<LogicManager>.Instance.Get2<LogicRollingNoticePopUp>();
			logicRN.StartUpdate();
            Http.Instance.Send(new Share.Packet.CtoS.PvpInfo(), true, null);

            // Both flags are cleared before the mail list request, so a later Start does not
            // request the list again for the same result.
            if (GameState_Result.InventoryWasFullRefreshMail ||
                GameState_Result.IsRewardItem)
            {
                GameState_Result.InventoryWasFullRefreshMail = false;
                GameState_Result.IsRewardItem = false;
                Http.Instance.Send(new Share.Packet.CtoS.MailList(), true, null);
            }
            // When hack detection is flagged, a message with the detector's error code is shown,
            // and confirming it quits the app.
            if ( AndroidMgr.IsHackDetected == true )
            {
                Game.GUI.MessageBox.ShowOK(
                        AndroidMgr.GetInstance().GetXignErrCode(),
                        () => {
                            Application.Quit() ;
                        }
                        , null
                    );
            }
		}

        /// <summary>
        /// Counts time only on frames that pass every check in Update. It is not cleared when a
        /// frame returns early, so the 20 seconds need not be continuous.
        /// </summary>
        float mDummyTime = 0.0f;

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.F1))
			{
			}

			// Only the day of the month is compared, so any change in that number counts as a new
			// day; -1 means the start day is not known and turns the check off.
			int dayTime = SynchronizationTime.GetSysDate().Day;
			if (Information.mGameStartDay == -1)
				return;

			int gameStartDay = Information.mGameStartDay;
			if (dayTime == gameStartDay)
				return;

			// The prompt waits while Http reports a nonzero count, outside the lobby scene, during
			// scene loading and while a PreviousButton exists.
			if (Http.Instance.GetCount() != 0)
				return;

			if (SceneManager.Instance.SceneType != E_Scene.Lobby)
				return;

			if (SceneLoading.IsSceneLoading())
				return;

			PreviousButton prevButton = PreviousButton.GetPrevButton();
			if (prevButton != null)
				return;

			mDummyTime = mDummyTime + Time.deltaTime;
			if (mDummyTime < 20.0f)
				return;

			// The stored start day is updated before the message box is shown, so the prompt
			// appears once per day change. The four refresh requests are sent from the OK action.
			mDummyTime = 0.0f;
			Information.mGameStartDay = dayTime;
			Action newDay = () =>
			{
				Http.Instance.Send(new Share.Packet.CtoS.UserInfo(), true, null);
				Http.Instance.Send(new Share.Packet.CtoS.ServerEvent(), true, null);
				Http.Instance.Send(new Share.Packet.CtoS.AchievementInfo(), true, null);
				Http.Instance.Send(new Share.Packet.CtoS.UserBattleStatus(), true, null);
			};
			Game.GUI.MessageBox.ShowOK(GameText.GetText(146), newDay, null);
			return;
		}

		public override void OnNextContents(int type, int param01, int param02)
		{
			LogicManager logicMgr = IManager<LogicManager>.Instance;
			Game.User.Information user = IManager<UserManager>.Instance.Get<Game.User.Information>();

			//로비->샵->로비로 돌아올 때
			if (type == 11)
			{
				// Moves the tutorial on to its next scene according to the current step; any other
				// step does nothing.
				switch (user.TutorialStep)
				{
				case TUTORIAL_STEP.TUTORIAL_TUTORIAL_SCENE:
					TutorialFunctions.EndTutorialScene();
					break;
				case TUTORIAL_STEP.TUTORIAL_DRADEREX_UPGRADE:
					TutorialFunctions.GoEvolution();
					break;
				case TUTORIAL_STEP.TUTORIAL_DRADEREX_EVOLUTION:
					TutorialFunctions.GoShop();
					break;
				case TUTORIAL_STEP.TUTORIAL_SHOP_GACHA:
					TutorialFunctions.GoLobbySecond();
					break;
				case TUTORIAL_STEP.TUTORIAL_DRADEREX_SET_TEAM:
					TutorialFunctions.GoBattle();
					break;
				}
			}

			//튜토리얼 종료
			if (type == 10 && user.TutorialStep == TUTORIAL_STEP.TUTORIAL_END)
			{
				//상점 데이터 초기화
				LogicMarket market = IManager<LogicManager>.Instance.Get2<LogicMarket>();
				// Once the tutorial has ended, the cached shop payloads are cleared. Event,
				// payload and limited-product lists are requested as one group, plus achievement
				// info when CheckAchievementInfo is true. The instant shop and the day bonus open
				// only when every request succeeds.
				market.ClearPlayloadList();

				NetworkRequestGroup request = new NetworkRequestGroup();
				request.AddRequest(new Share.Packet.CtoS.ServerEvent());
				request.AddRequest(new Share.Packet.CtoS.PayloadList());
				request.AddRequest(new Share.Packet.CtoS.PurchasedLimitedProductList());

				Game.User.Achievement achievement = IManager<UserManager>.Instance.GetAchievement();
				if (achievement.CheckAchievementInfo())
				{
					request.AddRequest(new Share.Packet.CtoS.AchievementInfo());
				}

				request.OnAllSuccess = () =>
				{
					LogicInstanceShopRoot.PushInstanceShopRoot(LogicInstanceShopRoot.OpenType.Login);
					IManager<LogicManager>.Instance.PushGameLogic<LogicDayBonus>(true);
				};

				// With any failure the handler returns without opening anything.
				request.OnFinished = (int successCount, int failedCount) =>
				{
					//실패처리

					if (failedCount > 0)
					{
						return;
					}
				};

				Http.Instance.Send(request, true);
			}

			if (type == 0)
			{
				// param02 is looked up in both the stage table and the special dungeon table. No
				// special dungeon entry means an ordinary stage, which is opened in its zone with
				// the stage starter.
				Stage stage = Manager.Get<Stage>(param02);

				//일반던전
				SpecialDungeon dungeon = Manager.Get<SpecialDungeon>(param02);
				if (dungeon == null)
				{
					LogicCyberworld.PushCyberWorld(LogicCyberworld.ZoneType.StageZone, stage.Difficult, stage.ZoneIndex);
					LogicStageStarter.PushStageStarter(stage.Type, param02, param02);
				}
				else
				{
					//특별던전
					switch (dungeon.Stage_type)
					{
						case SpecialDungeon.StageType.DailyDungeon:
							LogicCyberworld.PushCyberWorld(LogicCyberworld.ZoneType.CyberWorld, stage.Difficult, stage.ZoneIndex);
							break;
						case SpecialDungeon.StageType.EventDungeon:
							OpenTrialDungeon(param02);
							break;
						case SpecialDungeon.StageType.TrialDungeon:
							OpenTrialDungeon(param02);
							break;
						case SpecialDungeon.StageType.SuddenlyDungeon:
							OpenTrialDungeon(param02);
							break;
						case SpecialDungeon.StageType.InfinityDungeon:
							IManager<LogicManager>.Instance.PushGameLogic<LogicInfinityMain>(true);
							break;
					}

					// A special dungeon of any type also pushes a stage starter, using
					// INFINITYTOWER for the infinity type and the stage's own type otherwise.
					if (dungeon.Stage_type == SpecialDungeon.StageType.InfinityDungeon)
					{
						LogicStageStarter.PushStageStarter(E_StageType.INFINITYTOWER, param02, param02);
					}
					else
					{
						LogicStageStarter.PushStageStarter(stage.Type, param02, param02);
					}
				}
			}

			if (type == 3)
			{
				IManager<LogicManager>.Instance.PushGameLogic<LogicInfinityMain>(true);
			}

			//스토리-
			if (type == 1)
			{
				Stage selectStage = Manager.Get<Stage>(param02);

				Stage prevSavedStage = null;

				// prevSavedStage is null here, so the zone comes from param01, falling back to 0
				// when no WorldZone has that index.
				if (prevSavedStage == null)
				{
					WorldZone worldZone = Manager.Get<WorldZone>(param01);
					if (worldZone == null)
					{
						param01 = 0;
					}

					LogicCyberworld.PushCyberWorld(LogicCyberworld.ZoneType.StageZone, selectStage.Difficult, param01);
				}
				else
				{
					LogicCyberworld.PushCyberWorld(LogicCyberworld.ZoneType.StageZone, selectStage.Difficult, prevSavedStage.ZoneIndex);
				}
			}

			//이벤트, 트라이얼 , 서든리 - param02는 특별던전 인덱스
			if (type == 9 || type == 4 || type == 12)
			{
				OpenTrialDungeon(param02);
			}

			//데일리
			if (type == 7)
			{
				IManager<LogicManager>.Instance.PushGameLogic<LogicCyberworld>(true);

				// DayOfWeek is cast to int, with Sunday as 0, and passed to the daily dungeon
				// screen.
				int day = (int)SynchronizationTime.GetSysDate().DayOfWeek;
				LogicDailyDungeon.PushDailyDungeon(day);
			}

			//pvp
			if (type == 2)
			{
				IManager<LogicManager>.Instance.PushGameLogic<LogicPvPMain>(true);
			}

			if (type == 13)
			{
				IManager<LogicManager>.Instance.PushGameLogic<LogicPvPMain>(true);
				// Opens the PvP main screen and then a PvP stage starter with param02 as its third
				// argument.
				LogicStageStarter.PushStageStarter(E_StageType.PVP, 0, param02);
			}
		}

		/// <summary>
		/// Event, trial and sudden dungeons all open through this helper with the special dungeon
		/// index.
		/// </summary>
		private void OpenTrialDungeon(int stageIndex)
		{
			LogicTrial.PushTrial(stageIndex);
			return;
		}

		private void MatserNotifyRepeat()
		{
			return;
		}
		#endregion

		/// <summary>
		/// Registered as the Http error callback in OnAwake; the message is ignored and the fixed
		/// scene name is returned.
		/// </summary>
		public static string OnHttpErrorAction(string msg)
		{
			return "LobbyFrame";
		}
	}
}
