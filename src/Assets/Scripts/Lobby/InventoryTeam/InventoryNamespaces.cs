// 인벤토리, 팀, 성장, 메일, 아티펙트 화면 파일들이 using 으로 부르는 이름공간 : 그 안의 형을 쓰는 곳은 없다.
// (Game.Item, Game.Share 는 Game.Table.Item, Share 를 가리므로 두지 않는다)
namespace melvabex.storage { }
namespace NLibrary { }
namespace Packet.PTTable.Character { }
namespace Game.Network.Packet.Reference { }
namespace Game.Network.Packet.Command.Send { }
namespace Game.Network.Packet.Command.Result { }
namespace ClientCommon { }
namespace Money { }
namespace Meta { }
namespace Global { }
namespace GameMessage { }
namespace Game.GameDefine { }
namespace Game.User.Protocol { }
namespace Game.Transcendence { }
