// Thread.Manager 가 using 으로 부르는 캐릭터 이름공간 : 그 안의 형을 쓰는 곳은 없다.
namespace Game.Character { }
