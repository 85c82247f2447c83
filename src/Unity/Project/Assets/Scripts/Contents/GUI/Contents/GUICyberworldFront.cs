/*
 * Shows or hides the front layer of the world screen by switching its objects together;
 * EXT_SuddenlyButton is switched off by both Show and Hide, and EXT_DayEffect is not touched here.
 */
using UnityEngine;

using Share;

namespace Game.Lobby
{
    public class GUICyberworldFront : GameGUIIElement
    {
        public GameObject EXT_Hide;
        public GameObject EXT_MaterialButton;
        public GameObject EXT_SuddenlyButton;
        public GameObject EXT_MapName;

        public SkeletonAnimation EXT_DayEffect;
        public override void Show()
        {
            EXT_Hide.SetActive(true);
            EXT_MaterialButton.SetActive(true);
            // Show leaves this button off; nothing in this class turns it on.
            EXT_SuddenlyButton.SetActive(false);
            EXT_MapName.SetActive(true);
        }

        public override void Hide()
        {
            EXT_Hide.SetActive(false);
            EXT_MaterialButton.SetActive(false);
            EXT_SuddenlyButton.SetActive(false);
            EXT_MapName.SetActive(false);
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
