/*
 * Holds the title and time labels and two sprites of one event entry.
 */
using UnityEngine;


public class GUIEventPrefab : MonoBehaviour
{
    public UILabel EXT_Title;
    public UILabel EXT_Time;
    public UISprite EXT_IconSprite;
    public UISprite EXT_UpDownSprite;
}
