/*
 * Static display helpers: strings are cut to a prefix plus an ellipsis, and overlong numbers
 * become a run of nines.
 */
using UnityEngine;
namespace Game.Lobby
{
	public class TextControll : MonoBehaviour 
	{
        public static string TextCut(string text, int count)
        {             
            // Only a count above the length returns the text unchanged, so TextCut("abc", 3) still
            // gives "abc...".
            if (count > text.Length)
            {
                return text;
            }

            string Comblete = text.Substring(0, count) + "...";
            return Comblete;
        }

        public static string TextCut(int num,int count)
        {
            // For 12345 with count 3, the five digits exceed three, so the result is "999"; a
            // minus sign counts as a digit.
            if (count >= num.ToString().Length)
            {
                return num.ToString();
            }

            string obtainNum = string.Empty;
            for (int i = 0; i < count; i++)
            {
                obtainNum += "9";
            }  
            return obtainNum;
        }

        public static string TextComma(string text)
        {
            string Coma = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {

            }

            return Coma;
        }
	}
}
