/*
 * Holds a coupon entry field. OnBegin moves the panel to the world origin and hides it, Show
 * clears the label, and GetInputCouponName returns the input's current value.
 */
using UnityEngine;
using TORROVEL;
using Game.GUI;
using Game.User;
using Packet;

namespace Game.Lobby
{
    public class GUICoupon : GameGUIIElement
    {
        public GameObject EXT_Coupon;
        public UIInput EXT_CouponInput;

        public override void Show()
        {
            base.Show();
            // Runs after base.Show, so the panel opens with empty label text.
            ClearTextInput();

        }

        public override void Hide()
        {
            base.Hide();
        }


        public override void OnBegin()
        {
            transform.position = Vector3.zero;
            Hide();
        }

        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {
        }

        public void ClearTextInput()
        {
            EXT_CouponInput.label.text = string.Empty;
        }

        public string GetInputCouponName()
        {
            return EXT_CouponInput.value;
        }
    }
}
