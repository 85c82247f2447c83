namespace Game.Lobby
{
	/// <summary>
	/// 진화 재료 종류 (evolution 테이블의 MaterialType : Table.Evolution.MATERIAL_TYPE_UNIT_*)
	/// </summary>
	public enum eEvolutionMatterType
	{
		NONE = 0,	// 재료 없음
		BASE = 1,	// 특정 드라덱스 (MaterialValue : Unit 번호)
		RANK = 2,	// 특정 등급 (MaterialValue : 등급)
	}
}
