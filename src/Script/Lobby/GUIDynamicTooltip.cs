/*
 * Places a tooltip at a shifted local position and fills its label from a text-table entry.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUIDynamicTooltip : MonoBehaviour
    {
        public GameObject EXT_BG;
        public GameObject EXT_BG1;

        public float EXT_Width;

        public UILabel EXT_Label;

        private int GetStringLength(string str)
        {
            string test = str;
            byte[] _UTFint = System.Text.Encoding.Default.GetBytes(test);
            return _UTFint.Length;
        }
        public void SetToolTip(int nIndex, float fX, float fY, float fDiffX, float fDiffY)
        {
            Vector3 v = new Vector3(fX + fDiffX, fY + fDiffY, 0);
            gameObject.transform.localPosition = v;

            string str = GameText.GetText(nIndex);

            EXT_Label.text = GameText.GetText(nIndex);

            // Only the background's x scale takes EXT_Width; y and z stay 1.
            Vector3 scaleVector = new Vector3(EXT_Width, 1, 1);
            EXT_BG.transform.localScale = scaleVector;
        }
    }
}
