using fastJSON;
using UnityEngine;

/// <summary>
/// 공용 유틸리티
/// </summary>
public static partial class GameUtil
{
	/// <summary>
	/// 객체를 json 문자열로 (패킷 전송용)
	/// </summary>
	public static string JsonSerialize(object obj)
	{
		return JSON.ToJSON(obj);
	}

	/// <summary>
	/// json 문자열을 객체로 (패킷 수신용)
	/// </summary>
	public static T JsonDeserialize<T>(string json)
	{
		return JSON.ToObject<T>(json);
	}

	/// <summary>
	/// 오브젝트와 그 자식들 모두의 레이어를 바꾼다.
	/// </summary>
	public static void SetGameObjectLayer(GameObject obj, int layer)
	{
		if (obj == null)
		{
			return;
		}

		obj.layer = layer;

		Transform trans = obj.transform;
		for (int i = 0; i < trans.childCount; i++)
		{
			SetGameObjectLayer(trans.GetChild(i).gameObject, layer);
		}
	}

	/// <summary>
	/// 드라덱스 속성의 이름 (무속성, 백신, 데이터, 바이러스)
	/// </summary>
	public static string GetPropertyName(Game.E_UnitProperty property)
	{
		switch (property)
		{
			case Game.E_UnitProperty.NONE:
				return Game.GameText.GetText(237);
			case Game.E_UnitProperty.VACCINE:
				return Game.GameText.GetText(238);
			case Game.E_UnitProperty.VIRUS:
				return Game.GameText.GetText(240);
			case Game.E_UnitProperty.DATA:
				return Game.GameText.GetText(239);
		}

		return string.Empty;
	}
}
