/*
 * Click handlers for the artifact and mix windows. Each one finds the pressed button through
 * UIButton.current and reads the artifact or slot component on it or on its parent. It then either
 * sends a request packet over Http or drives GUIFormation and GUIMixArtifact directly. Equip uses
 * the SelectedSlot stored by OnClickSlot and the formation's m_selectBatchIndex, so a slot should
 * be chosen first. ArtifactPacket applies the server responses.
 */
using System;
using Game.Network;
using TORROVEL;
using UnityEngine;
using CtoS = Share.Packet.CtoS;

namespace Game.Lobby
{
    /// <summary>
    /// 아티팩트 화면의 버튼 : 열기, 진형 슬롯 선택, 장착, 해제, 판매, 조합
    /// </summary>
    public class GUIArtifactEvents : MonoBehaviour
    {
        static GUIFormation Formation { get { return GUIManager.Instance.GetGUIElement<GUIFormation>(); } }
        static GUIMixArtifact Mix { get { return GUIManager.Instance.GetGUIElement<GUIMixArtifact>(); } }

        static void Send(Share.Packet.ICtoSPacket packet)
        {
            SingleMonoBehaviour<Http>.Instance.Send(packet, true, null);
        }

        /// <summary>
        /// Reads T from the pressed button's parent, not from the button itself, so only buttons
        /// placed directly under a list item that carries T work here.
        /// </summary>
        static T Item<T>() where T : Component
        {
            return UIButton.current.transform.parent.GetComponent<T>();
        }

        // 진형 목록의 아티팩트 버튼
        public void OnClickArtifact()
        {
            LogicManager.Instance.PushGameLogic<LogicArtifact>(true);
        }

        // 진형의 아티팩트 슬롯 : 장착할 슬롯으로 고른다
        public void OnClickSlot()
        {
            GUIFormationArtifactItem slot = UIButton.current.GetComponent<GUIFormationArtifactItem>();
            Formation.SelectedSlot = slot.slotNum;
            Formation.RefreshArtifactFormation(false);
        }

        public void OnClickEquip()
        {
            Send(new CtoS.EquipArtifact(Formation.m_selectBatchIndex, Formation.SelectedSlot, Item<GUIArtifactItem>().ArtifactIndex));
        }

        public void OnClickUnequip()
        {
            // Unequip takes both the slot number and the artifact index from the slot item under
            // the button, not from SelectedSlot.
            GUIFormationArtifactItem slot = Item<GUIFormationArtifactItem>();
            Send(new CtoS.UnEquipArtifact(Formation.m_selectBatchIndex, slot.slotNum, slot.ArtifactIndex));
        }

        public void OnClickSell()
        {
            Send(new CtoS.SellArtifact(Item<GUIArtifactItem>().ArtifactIndex));
        }

        // 목록의 조합 버튼 : 조합 창을 열고 그 아티팩트를 첫 재료로 넣는다
        public void OnClickMix()
        {
            long artifactIndex = Item<GUIArtifactItem>().ArtifactIndex;
            Mix.gameObject.SetActive(true);
            Mix.OnInsertMixItem(artifactIndex);
        }

        // 조합 중 목록에서 재료를 고른다
        public void OnClickSelect()
        {
            Mix.OnInsertMixItem(Item<GUIArtifactItem>().ArtifactIndex);
        }

        // 조합 창의 재료 칸 : 그 재료를 뺀다
        public void OnClickMixItem()
        {
            // Array.IndexOf gives the pressed cell's position in EXT_MixArtifact, or -1 when the
            // button is not one of those cells.
            Mix.OnClickMixItem(Array.IndexOf(Mix.EXT_MixArtifact, UIButton.current.gameObject));
        }

        public void OnClickMixStart()
        {
            Mix.OnMix();
        }

        public void OnClickMixClose()
        {
            // After the mix window is hidden, the artifact list is redrawn through
            // GUIArtifact.RefreshShow.
            Mix.Hide();
            GUIManager.Instance.GetGUIElement<GUIArtifact>().RefreshShow();
        }
    }
}
