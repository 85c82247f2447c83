using UnityEngine;

namespace Game.Lobby
{
    /// <summary>
    /// 디지털 월드 스테이지 목록의 한 칸
    /// </summary>
    public class GUIStageListItem : MonoBehaviour
    {
        public UILabel EXT_StageName;
        public UISprite EXT_BackgroundImage;
        public UISprite EXT_StageTitleImage;
        public GameObject EXT_Disable;
    }
}
