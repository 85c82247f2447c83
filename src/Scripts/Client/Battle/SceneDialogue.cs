using System;
using Action = System.Action;
using Game.User;
using Game.Table;
using Share;

using TORROVEL;

namespace Game.Battle
{
	public class SceneDialogue : GameLogicIElement
	{
		private GUISceneDialogue m_uiSceneDialogue;
		private int m_currentDialogueIndex;
		private Action m_endCallBack = null;

		private GUISceneDialogue UISceneDialouge
		{
			get
			{
				if (m_uiSceneDialogue == null)
				{
					m_uiSceneDialogue = this.GetGUIElement<GUISceneDialogue>();
				}

				return m_uiSceneDialogue;
			}
		}

		public void Show()
		{
			UISceneDialouge.Show();
		}

		public void Hide()
		{
			UISceneDialouge.Hide();
		}

		public void CreateDialogue(int dialogueIndex, Action endCallback, params object[] args)
		{
			if (MakeDialogue(dialogueIndex, args) == false)
			{
				if (endCallback != null)
					endCallback();
				return; 
			}

			m_endCallBack = endCallback;
			m_currentDialogueIndex = 0;
			NextDialogue(m_currentDialogueIndex);
		}

		public void ChangeTypewriterEffectState()
		{
			UISceneDialouge.ChangeDialogueState(m_currentDialogueIndex);
		}

        private int lastTalkIndex = 0;
		private void EndTyperwirter()
		{
			UISceneDialouge.EndDialogue(m_currentDialogueIndex);

			int nextIndex = m_currentDialogueIndex + 1;
			if (NextDialogue(nextIndex) == false)
			{
				UISceneDialouge.AllClear();
				UISceneDialouge.Hide();
                Information information = IManager<UserManager>.Instance.Get<Information>();
                // lastTalkIndex holds the table index of the last line MakeDialogue built, so this
                // check concerns the end of the whole chain.
                if (lastTalkIndex == 60 && information.TutorialStep == Const_Tutorial.TUTORIAL_STEP.TUTORIAL_DRADEREX_SET_TEAM)
                {
                    TutorialFunctions.LockUseSkill();
                }

                if (m_endCallBack != null)
					m_endCallBack();

				return;
			}

			m_currentDialogueIndex = nextIndex;
		}

		private bool NextDialogue(int index)
		{
			return UISceneDialouge.StartDialogue(index);
		}

		private bool MakeDialogue(int dialogueIndex, params object[] args)
		{
			Table.SceneDialogue data = Table.Manager.Get<Table.SceneDialogue>(dialogueIndex);
			if (data == null)
				return false;

			// Caps a chain at 10000 lines so that a cycle among NextDialog links cannot loop
			// forever.
			const int debugLooopGuard = 10000;

			for (int i = 0; i < debugLooopGuard; i++)
			{
				string unitTexture = data.DialogueList.UnitTexture;
				float waitTime = data.DialogueList.WaitTime;
				int texturePosition = data.DialogueList.TexturePosition;
                lastTalkIndex = data.Index;
				string name = string.Format(GameText.GetText(data.DialogueList.NameStringIndex), args);
				string description = string.Format(GameText.GetText(data.DialogueList.StringIndex), args);

				UISceneDialouge.AddDialogue(i, description, name, waitTime, unitTexture, texturePosition, EndTyperwirter);

				if (data.NextDialog == 0)
					break;

				data = Table.Manager.Get<Table.SceneDialogue>(data.NextDialog);
				if (data == null)
					break;
			}

			return true;
		}

		public override void OnBegin()
		{
		}

		public override void OnUpdate()
		{
		}

		public override void OnEnd()
		{
		}
	}
}
