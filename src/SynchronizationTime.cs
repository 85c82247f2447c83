using System;

/// <summary>
/// 서버 시간 동기화 : 유저 정보 요청 때의 기기 시간과 그 응답의 서버 시간으로 현재 서버 시간을 구한다.
/// </summary>
public static class SynchronizationTime
{
	// /User/Info 요청 때의 기기 시간.
	public static DateTime LoginTime = DateTime.Now;

	// /User/Info 응답의 서버 시간 (받기 전에는 MinValue).
	public static DateTime ServerTime = DateTime.MinValue;

	/// <summary>
	/// 지금의 서버 시간.
	/// </summary>
	public static DateTime GetSysDate()
	{
		if (ServerTime == DateTime.MinValue)
		{
			return DateTime.Now;
		}

		// Adds the device time elapsed since LoginTime to the server time, e.g. server 12:00 with
		// 90 s elapsed gives 12:01:30.
		return ServerTime + (DateTime.Now - LoginTime);
	}
}
