/*
 * Holds an inspector reference to the label that shows a price.
 */
using UnityEngine;


namespace Game.Lobby
{
    public class StringPriceType : MonoBehaviour
    {
        public UILabel EXT_PriceText;
    }
}
