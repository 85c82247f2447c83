//========================================
// 
// 文件名称(File Name)：        Campaign.cs
// 
// 功能描述(Descriptoin)：      数码世界(GUIDigitalWorld*)所用的 Game.Campaign 命名空间
// 
//========================================
namespace Game.Campaign
{
	// GUIDigitalWorldEvents 与 GUIDigitalWorldFrontEvents 只 using 此命名空间, 不用其中的名字:
	// 命名空间需要一个类型才存在。
	public static class Campaign
	{
		public const string Name = "Campaign";
	}
}
