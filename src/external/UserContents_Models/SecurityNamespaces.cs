// 유저 데이터 파일이 using 으로 부르는 보안(체크섬) 이름공간 : 클라이언트에 필요한 형은 없다.
namespace Game.Security.CheckSums { }
