//========================================
// 
// 文件名称(File Name)：        GUIDigitalWorldEvents.cs
// 
// 功能描述(Descriptoin)：      数码世界的交互逻辑
// 
//========================================
namespace Game.Lobby
{
    using UnityEngine;
	using Game.Campaign;
	using Share;

	/// <summary>
	/// Declares a Unity component with no fields or methods, so attaching it adds no behaviour.
	/// </summary>
	public class GUIDigitalWorldEvents : MonoBehaviour 
	{
    }
}
