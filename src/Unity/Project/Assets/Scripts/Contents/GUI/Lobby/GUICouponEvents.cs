namespace Game.Lobby
{
	using UnityEngine;
	using Game.Network;
	using TORROVEL;
	using CtoS = Share.Packet.CtoS;

	/// <summary>
	/// 쿠폰 창의 입력 : 입력한 쿠폰 번호 보내기 (응답은 CouponPacket 이 처리한다)
	/// </summary>
	public class GUICouponEvents : MonoBehaviour
	{
		public void OnClickOK()
		{
			GUICoupon gui = gameObject.GetComponent<GUICoupon>();
			string couponName = gui.GetInputCouponName();
			if (string.IsNullOrEmpty(couponName))
				return;

			SingleMonoBehaviour<Http>.Instance.Send(new CtoS.AddCouponItem(couponName), true, null);
		}
	}
}
