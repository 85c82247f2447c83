namespace Game.Lobby
{
	using UnityEngine;
	using Game.Network;
	using TORROVEL;
	using CtoS = Share.Packet.CtoS;

	/// <summary>
	/// 업적 창의 입력 : 달성한 업적의 보상 받기 (응답은 AchievementPacket 과 LogicAchievement 가 처리한다)
	/// </summary>
	public class GUIAchievementEvents : MonoBehaviour
	{
		public void OnClickComplete(GameObject button)
		{
			// The button must sit under a GUIAchievementItem, otherwise item is null and this line
			// throws.
			GUIAchievementItem item = button.GetComponentInParent<GUIAchievementItem>();
			SingleMonoBehaviour<Http>.Instance.Send(new CtoS.AchievementComplete { AchievementIndex = item.Achindex }, true, null);
		}
	}
}
