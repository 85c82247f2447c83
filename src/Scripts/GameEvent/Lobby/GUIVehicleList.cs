/*
 * Declares an empty MonoBehaviour with no fields or handlers.
 */
using UnityEngine;

namespace Game.Lobby
{
	class GUIVehicleListEvents : MonoBehaviour
	{

	}
}
