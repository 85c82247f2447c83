/*
 * Holds shared startup constants: a game manager object name, a server base address, prefab and
 * sound asset paths, frame rate, vsync and maximum resolution values. It also carries two static
 * flags that any code can change at run time, unlike the constants.
 */
using UnityEngine;

namespace Game
{
    public class InitDefine : MonoBehaviour
    {

        public const string GAMEMANAGER_NAME = "GameManager";
		public const string GAME_URL = "http://app-server.example:10000";
		public const string MESSAGEBOX_PREFAB = "GUI/Top/Prefab/MessageBox";
		public const string POPUP_PREFAB = "GUI/Top/Prefab/Popup";
		public const string SCENELOADING_PREFAB = "GUI/Top/Prefab/SceneLoading";
		public const string SCENELOADING_PREFAB_S = "GUI/Top/Prefab/SceneLoading_r";
		public const string TOUCHPOINT_PREFAB = "GUI/Top/Prefab/TouchPoint";
		public const string TOOLTIP_PREFAB = "GUI/Top/Prefab/Tooltip";
		public const string TOOLTIPTEXT_PREFAB = "GUI/Top/Prefab/TooltipText";
		public const string CLICKSOUND_PATH = "GUI/Sound/Eff_Digi_Button_1";

        public const int FRAME_RATE = 40;
        public const int VSYNC = 0;

        public const int RESOLUTION_WIDTH_MAX = 1280;
        public const int RESOLUTION_HEIGHT_MAX = 720;

        public static bool bTestAssetLoad = false;

        public static bool IsDev = false;

    }
}
