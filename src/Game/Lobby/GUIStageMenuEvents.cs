/*
 * Declares an empty MonoBehaviour that handles no events.
 */
namespace Game.Lobby
{
    using UnityEngine;

    public class GUIStageMenuEvents : MonoBehaviour
    {
    }
}
