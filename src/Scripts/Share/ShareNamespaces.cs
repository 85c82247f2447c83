// 공용(Share) 코드의 하위 이름공간 : 서버 쪽 형(DB, 네트워크, 테이블, 툴)이 들어가는 곳.
// 클라이언트 파일들이 using 으로 부르지만 클라이언트에 필요한 형은 없다.
namespace Share.DB { }
namespace Share.Network { }
namespace Share.Table { }
namespace Share.Tool { }
