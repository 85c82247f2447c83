/*
 * Positions and fills the floating label above a lobby unit: SetLobbyUnitInfo moves the object to
 * the given x and to a height built from the bone y, the unit's scale and a fixed offset, writes a
 * level-and-name text, and lights one star per grade step.
 */
using UnityEngine;
using Game;
using Game.Table;
using Game.User;

namespace Game.Lobby
{
    class GUIMainLobby_UnitInfo : MonoBehaviour
    {
        public UILabel      EXT_UnitLevelNName;
        public GameObject[] EXT_UnitStar;

        public void Show()
        {
            this.gameObject.SetActive(true);

        }
        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
        public void SetLobbyUnitInfo(float fX, float fY, int nHeight, DraderexItem draderex, Vector3 Scale)
        {
            // Example: bone y 200 at scale 0.5 with nHeight 40 gives a local y of 140.
            Vector3 pos = new Vector3(fX,fY*Scale.y+nHeight, 0);
            this.gameObject.transform.localPosition = pos;
            EXT_UnitLevelNName.text = GameText.GetText( ( int )StringIndex.GUI_0433, new object[] { draderex.Level.ToString(), GameText.GetText(draderex.GetNameStringIndex()) } );
            for (int i = 0; EXT_UnitStar.Length > i; i++)
            {
                // Star i is lit when i is below EvGrade's integer value, so a grade worth 3 lights
                // stars 0 to 2 and hides the rest.
                if (i <= (int)draderex.Data.EvGrade - 1)
                {
                    EXT_UnitStar[i].SetActive(true);
                }
                else
                {
                    EXT_UnitStar[i].SetActive(false);
                }
            }
        }
    }
}
