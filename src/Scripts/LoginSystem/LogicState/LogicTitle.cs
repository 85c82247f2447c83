/*
 * Default logic state for the title screen. On begin it shows GUIMainTitle. If PROVISION_AGREE is
 * not 1 it pushes the agreement state. Otherwise it offers the notice popup, and the event popup
 * only when the notice is not shown.
 */
using UnityEngine;

namespace Game.Title
{
	public class LogicTitle : GameLogicIElement
	{
		public LogicTitle()
		{
			MyLogicState = LogicState.MainTitle;
			IsDefault = true;
		}

		private enum ELELMENT_ID
		{
			Title = 0,
			LoginSelect = 1,
			EventPopup = 2,
			NoticePopup = 3,
		}

		private static bool IsNotice = false;
		
		public override void OnBegin()
		{
			GetGUIElement<GUIMainTitle>();
			
			ShowProvision();
		}
		
		public void ShowProvision()
		{
			if (IsProvision() == true)
			{
				// An IsShowDay check that returns true marks its popup shown for the run. So when
				// the notice qualifies it wins, and the event check is not made at all.
				if(ShowNotice() == false)
				{
					ShowEventNotice();
				}
			}
			else
			{
				// 약관동의 체크박스 확인 팝업
				IManager<LogicManager>.Instance.PushGameLogic<LogicAgreement>(true);
			}
		}

		public bool ShowEventNotice()
		{
			if (GUIEventPopup.IsShowDay_Event())
			{
				IManager<LogicManager>.Instance.PushGameLogic<LogicEventPopup>(true);
				return true;
			}
			return false;
		}
		
		public bool ShowNotice()
		{
			if (GUINoticePopup.IsShowDay_Nortice())
			{
				IManager<LogicManager>.Instance.PushGameLogic<LogicNotice>(true);
				return true;
			}
			return false;
		}

		public bool IsProvision()
		{
			return SaveData.Instance.GetInt("PROVISION_AGREE", 0) == 1;
		}
		
		public void SetProvision()
		{
			SaveData.Instance.SetInt("PROVISION_AGREE", 1);
		}
		
		public override void OnUpdate()
		{
			
		}
		
		public override void OnEnd()
		{
			RemoveGUIElement();
		}
	}
}
