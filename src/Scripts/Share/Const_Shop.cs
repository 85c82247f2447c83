namespace Share
{
	public class Const_Shop
	{
		public Const_Shop()
		{
			
		}

		public enum E_PayloadState
		{
			CANCEL = -1,		//구매 취소
			NOT_USE = 0,
			PURCHASED = 1,	//구매완료
			USED = 2,		//지급완료
			HOLD = 3		//결제보류
		}
	}
}
