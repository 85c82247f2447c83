using UnityEngine;

/// <summary>
/// 기기에서 확인하는 디버그 로그 : 종류를 붙여 로그로 남긴다.
/// </summary>
public static class GuiTextDebug
{
	public enum eLogType
	{
		LOG_ETC,
	}

	public static void Log(eLogType type, string text)
	{
		Debug.Log("[" + type.ToString() + "] " + text);
	}
}
