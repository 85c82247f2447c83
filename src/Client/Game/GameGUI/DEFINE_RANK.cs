namespace Game.GameDefine
{
	/// <summary>
	/// 아티팩트 등급 (artifact 테이블의 Rank)
	/// </summary>
	public enum DEFINE_RANK
	{
		COMMON = 1,
		UNCOMMON = 2,
		RARE = 3,
		UNIQUE = 4,
	}

	/// <summary>
	/// 아티팩트 조합 비용의 integer_value 번호 : TYPE_n + 등급 * 5 (n 개 조합)
	/// COMMON 2개 = Share.Const_IntegerValue.E_Type.ARTIFACT_COMBINE_PRICE_COMMON_WITH2
	/// </summary>
	public enum DEFINE_ARTIFACT_MIX_COST
	{
		TYPE_2 = (int)Share.Const_IntegerValue.E_Type.ARTIFACT_COMBINE_PRICE_COMMON_WITH2 - (int)DEFINE_RANK.COMMON * 5,
		TYPE_3,
		TYPE_4,
		TYPE_5,
		TYPE_6,
	}
}
