/*
 * On Start, sets the text of the UILabel on this object, or else the first one found in its
 * children, from GameText by EXT_StringIndex.
 */
using UnityEngine;

namespace Game.GUI
{
    class StringConnect : MonoBehaviour
    {
        public int EXT_StringIndex;

        void Awake()
        {

        }

        void Start()
        {
            var label = gameObject.GetComponent<UILabel>();
            if (null == label)
            {
                label = gameObject.GetComponentInChildren<UILabel>();
            }

            if (null == label)
            {
                return;
            }

            label.text = GameText.GetText(EXT_StringIndex);  
        }
    }

}
