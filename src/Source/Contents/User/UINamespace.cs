// 유저 데이터와 일부 GUI 파일이 using 으로 부르는 이름공간 : 그 안의 형을 쓰는 곳은 없다.
namespace Game.UI { }
