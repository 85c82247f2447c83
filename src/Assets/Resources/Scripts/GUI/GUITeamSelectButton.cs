/*
 * Turns a team button's selection sprite on or off, and leaves it alone when it is already in the
 * requested state.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUITeamSelectButton : MonoBehaviour
    {
        public int EXT_TeamIndex;

        public UISprite EXT_Select;

        public void OnSelect()
        {
            // Returning early means repeated OnSelect calls never call SetActive again.
            if (EXT_Select.gameObject.activeSelf == true)
            {
                return;
            }

            EXT_Select.gameObject.SetActive(true);
        }

        public void OffSelect()
        {
            if (EXT_Select.gameObject.activeSelf == false)
            {
                return;
            }

            EXT_Select.gameObject.SetActive(false);
        }
    }
}
