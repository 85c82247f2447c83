/*
 * Wraps the chat panel: shows or hides it, reads the typed text, appends received lines to a
 * scrolling box and clears the input or the history.
 */
using UnityEngine;
using Game.Table;
using Game.User;
using Game.OpCode;

namespace Game.Lobby
{
    public class GUIChatting : GameGUIIElement
    {
        public GameObject EXT_UIChatting;
        public UIInput EXT_Input;
        public UILabel EXT_ChattingBox;
        public UIScrollView EXT_ChattingScroll;
        public UIScrollBar EXT_ChattingScrollBar;

        public UILabel EXT_SendButton;

        public override void Show()
        {
            EXT_UIChatting.SetActive(true);
        }
        public override void Hide()
        {
            EXT_UIChatting.SetActive(false);
        }
        public string GetText()
        {
            return EXT_Input.label.text;
        }

        /// <summary>
        /// Each line is prefixed with a newline, so the box text starts with one even right after
        /// Clear; setting the scrollbar to 1 moves the view to the end.
        /// </summary>
        public void SetText(string text)
        {
            EXT_ChattingBox.text += '\n' + text;
            EXT_ChattingScroll.UpdatePosition();
            EXT_ChattingScrollBar.value = 1.0f;
           
        }
        /// <summary>
        /// Both the label text and the input value are cleared so the field and its stored value
        /// stay in step.
        /// </summary>
        public void RemoveInputText()
        {
            EXT_Input.label.text = string.Empty;
            EXT_Input.value = string.Empty;
        }

        public void Clear()
        {
            EXT_ChattingBox.text = string.Empty;
            EXT_Input.label.text = string.Empty;
            EXT_Input.value = string.Empty;
            EXT_ChattingScroll.ResetPosition();
        }

        public override void OnBegin()
        {
            EXT_SendButton.text = "보내기";
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }
    }
}
