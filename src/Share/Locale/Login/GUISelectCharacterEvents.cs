/*
 * UI event handlers for the tutorial character-selection screen. Each one finds the current
 * GUISelectCharacter through LogicManager and passes it the index stored in the sender's IntIndex
 * component. OnChangeCharacter only records a selection. OnSelect then sends that selected index
 * to the server as a TutorialSelectCharacter request.
 */
using System;
using Game.GUI;
using Game.Network;
using Share.Packet.CtoS;
using UnityEngine;

namespace Game.Login
{
    public class GUISelectCharacterEvents : MonoBehaviour
    {
        public void OnChangeCharacter()
        {
            // UIToggle.current is null when the handler is called outside a toggle event.
            if (null == UIToggle.current)
                return;

            // 토글이 켜진 경우
            if (UIToggle.current.value == true)
            {
                // The sender carries its character index in an IntIndex component. Only a toggle
                // switching on updates the selection, so a toggle switching off in the same group
                // does not change it.
                var intIndex = UIToggle.current.transform.GetComponent<IntIndex>();
                var gui = IManager<LogicManager>.Instance.GetCurrentGUI() as GUISelectCharacter;
                gui.SetSelected(intIndex.Index);
            }
        }

        public void OnSelect()
        {
            // Reads the index last stored by OnChangeCharacter and sends it with the second
            // argument 1. The reply is left to the Http layer, since no callback is given.
            var gui = IManager<LogicManager>.Instance.GetCurrentGUI() as GUISelectCharacter;
            int digivice = gui.GetSelectIndex();
            TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.Send(new TutorialSelectCharacter(digivice, 1), true, null);
        }

        // digito Select

        public void OnSelectEvolution()
        {
            // The index comes from the object whose UIEventTrigger fired this event.
            var intIndex = UIEventTrigger.current.GetComponent<IntIndex>();
            var gui = IManager<LogicManager>.Instance.GetCurrentGUI() as GUISelectCharacter;
            gui.ShowEvolution(intIndex.Index);
        }

        public void OnAttackMotion()
        {
            var gui = IManager<LogicManager>.Instance.GetCurrentGUI() as GUISelectCharacter;
            gui.AttackMotion();
        }
        // digito Select End
    }
}
