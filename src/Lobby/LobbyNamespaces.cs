// 로비 화면 파일들(상점, 알, 업적, 도감, 쿠폰, 구글 플레이)이 using 으로 부르는 이름공간 : 그 안의 형을 쓰는 곳은 없다.
// (Game.Path, Game.Mail, Game.Event, Game.Share 는 System.IO.Path, Game.User.Mail, Spine.Event, Share 를 가리므로 두지 않는다)
namespace Bifrost.Event { }
namespace Games { }
namespace Common { }
namespace Packet { }
namespace Game.Message { }
namespace Game.Server { }
namespace Game.Localization { }
namespace Game.Option { }
namespace Game.OpCode { }
namespace Game.GooglePlay { }
