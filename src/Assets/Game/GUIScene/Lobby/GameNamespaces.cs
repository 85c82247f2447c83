// 로비 GUI 파일들이 using 으로 부르는 이름공간 (Game.Scene, Game.Local, Game.CutScene) : 그 안의 형을 쓰는 곳은 없다.
namespace Game.Scene { }
namespace Game.Local { }
namespace Game.CutScene { }
