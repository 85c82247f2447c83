//========================================
// 
// 文件名称(File Name)：        GUIDigitalWorldFrontEvents.cs
// 
// 功能描述(Descriptoin)：      再次进副本的 对话框
// 
//========================================
namespace Game.Lobby
{
	using UnityEngine;
	using Game.Campaign;
    using Share;

    /// <summary>
    /// Declares a Unity component with no members; attaching it to a GameObject runs no code of its
    /// own.
    /// </summary>
    public class GUIDigitalWorldFrontEvents : MonoBehaviour 
	{
    }
}
