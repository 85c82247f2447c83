/*
 * Holds Inspector references for one vehicle list entry and has no behavior.
 */
using UnityEngine;

namespace Game.Lobby
{
	internal class GUIVehicleListItem : MonoBehaviour
	{
		public UILabel EXT_VehicleName;
		public UILabel EXT_VehicleState;
		public UI2DSprite EXT_VehicleImage;

		public UIButton EXT_Button;
		public UISprite EXT_Disable;
	}
}
