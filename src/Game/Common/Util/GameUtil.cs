using fastJSON;
using UnityEngine;

/// <summary>
/// 공용 유틸리티
/// </summary>
public static class GameUtil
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
}
