/*
 * Lets tutorial code toggle and place a touch marker and an indicator object, each positioned in
 * its parent's local space; the lifecycle hooks do nothing.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUIContentsTutorialGuide : GameGUIIElement
    {
        public GameObject EXT_Touch = null;
        public GameObject EXT_Indicator = null;
        public UIEventTrigger EXT_UIEventTrigger = null;

        public void ShowTouch(bool show)
        {
            EXT_Touch.SetActive(show);
        }

        public void SetTouch(Vector3 position)
        {
            // The position is local to the marker's parent, so callers must pass coordinates in
            // that space.
            EXT_Touch.transform.localPosition = position;
        }

        public void ShowIndicator(bool show)
        {
            EXT_Indicator.SetActive(show);
        }

        public void SetIndicator(Vector3 position)
        {
            EXT_Indicator.transform.localPosition = position;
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
