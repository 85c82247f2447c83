// SampleClassLibrary: 로비 로직(MapMove, MapPath, MapPinchZoom, InfinityTower, Chatting, Collection)과
// RenderActors 가 using 하는 네임스페이스. 이 파일들은 그 안의 이름을 쓰지 않으므로
// 네임스페이스가 존재하도록 하는 표시 타입 하나만 둔다.
namespace SampleClassLibrary
{
	public static class Library
	{
		public const string Name = "SampleClassLibrary";
	}
}
