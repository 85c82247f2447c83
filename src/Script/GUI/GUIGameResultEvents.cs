/*
 * Result screen buttons. Retry does nothing. Exit restores the common team selection and then
 * changes to the lobby scene.
 */
using Game.GUI;
using Game.User;
using TORROVEL;
using UnityEngine;

namespace Game.Battle
{
	public class GUIGameResultEvents : MonoBehaviour
	{
		public void OnClickRetryButton()
		{
		}

		public void OnClickExitButton()
		{
			Game.User.Team team = IManager<UserManager>.Instance.Get<Game.User.Team>();
			team.ReStoreSelectTeam(Game.Lobby.eTeamUseType.TS_COMMON);
			SingleMonoBehaviour<SceneManager>.Instance.ChangeScene(E_Scene.Lobby, true);
		}
	}
}
