namespace Game.Login
{
	/// <summary>
	/// 로그인 화면이 여는 웹 페이지 주소
	/// </summary>
	public static class Const_URL
	{
		// 잘리비아(이메일) 계정 비밀번호 재설정 페이지
		public const string JALRIVIA_PASSWORD_RESET = "http://static.example/shared/DradeRexHtml/jalrivia/password_reset.html";
	}
}
