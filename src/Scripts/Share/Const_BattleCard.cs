namespace Share
{
	public class Const_BattleCard
	{
		// 전투 카드의 종류 : BattleCard 테이블의 CardType 열 (이 코드에서 값을 나누어 쓰는 곳은 없다)
		public enum E_Type
		{
			NONE = 0,
		}
	}
}
