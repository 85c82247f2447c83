using UnityEngine;

namespace Game.Network
{
	/// <summary>
	/// 한 묶음의 패킷 수신 처리 : Http 오브젝트에 붙어서 자기 Url 들의 수신 함수를 등록한다.
	/// </summary>
	public abstract class IHttpReceive : MonoBehaviour
	{
		/// <summary>
		/// Called with the owning Http so each subclass can add its receive handlers.
		/// </summary>
		public abstract void OnRegist(Http manager);
	}
}
