using System.Collections.Generic;
using UnityEngine;
using AssetManager = Game.AssetManager;

public class GUIManager : Game.IManager<GUIManager> {

	// 필요 객체 폴더
	private const string GUI_FOLDER = "GUI/Prefabs/";

	// 그룹 객체
	private Transform m_uiParents = null;

	// 아틀라스 관리
	Dictionary<string, UIAtlas> mAtlasDic = new Dictionary<string, UIAtlas>();

	// 로드된 객체
	private Dictionary<string, GameObject> m_objectManager = new Dictionary<string, GameObject>();

	// 추가된 UI
	private Dictionary<string, GameGUIIElement> m_addobjectManager = new Dictionary<string, GameGUIIElement>();

	// 현재 생성된 객체
	private Dictionary<string, GameObject> m_activeobjectManager = new Dictionary<string, GameObject>();

	public Transform UIParents{
		set{
			m_uiParents = value;
		}
	}

	/// <summary>
	/// 오브젝트 패스를 리턴해준다.
	/// </summary>
	/// <param name="name">이름.</param>
	/// <returns></returns>
	private string GetObjectPath(string name)
	{
		return string.Format("{0}{1}.prefab",GUI_FOLDER,name);
	}

	/// <summary>
	/// 이미 만들어진 게임오브젝트의 GUI를 추가한다.
	/// </summary>
	/// <returns>The GU.</returns>
	/// <param name="name">Name.</param>
	public T AddGUIElement<T>(string name) where T:GameGUIIElement
	{
		// 이타입의 key
		string keyname = typeof(T).Name;
		
		// 이미 추가됨
		if(m_addobjectManager.ContainsKey(keyname))
		{
			if(m_addobjectManager[keyname] == null)
			{
				Debug.LogError("keyname : " + keyname);
			}
			return m_addobjectManager[keyname].GetComponent<T>();
		}
		
		/// 객체를 찾는다.
		GameObject find = GameObject.Find(name);
		if(find == null)
		{
			return null;
		}
		
		T GetElement = find.GetComponent<T>();
		m_addobjectManager.Add(keyname,GetElement);	
		
		GetElement.OnBegin();
		
		InitObject(find,GetElement);
			
		return GetElement;
	}

	public void InitObject(GameObject obj, GameGUIIElement element)
	{
		// 위치 설정
		obj.transform.localPosition = element.GUIOffSet;
		
		/// 레이어 설정
		if(element.InitLayer)
		{
			if(element.transform.parent != null)
			{
				// 루트에 설정
				if(element.TopUIParents)
				{
					GameUtil.SetGameObjectLayer(obj,LayerMask.NameToLayer("GUITop"));
				}
				else
				{
					GameUtil.SetGameObjectLayer(obj,element.transform.parent.gameObject.layer);
				}
			}
		}
	}

	/// <summary>
	/// gui의 타입을 리턴한다.
	/// 인스턴스가 없다면 찾아낸다.
	/// </summary>
	/// <returns>The GUI element.</returns>
	public T GetGUIElement<T>() where T:GameGUIIElement
	{
		// 추가될 UI인가
		bool IsAdd = true;

		// 이타입의 key
		string keyname = typeof(T).Name;

		// 이미 추가됨
		if(m_addobjectManager.ContainsKey(keyname) || IsActiveObject(keyname))
		{
			IsAdd = false;
		}
		
		/// 객체를 리턴받는다.
		GameObject ReturnObject = GetGUIPrefabs<T>();
		T GetElement = ReturnObject.GetComponent<T>();
	
		if(IsAdd)
		{	
			m_addobjectManager.Add(keyname,GetElement);	
			
			GetElement.OnBegin();	
		}
		
		return GetElement;
	}

	private bool IsActiveObject(string keyname)
	{
		if(!m_activeobjectManager.ContainsKey(keyname))
		{
			return false;
		}

		if(m_activeobjectManager[keyname] == null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 추가된 UI
	/// </summary>
	/// <returns>The GU.</returns>
	public bool IsAddObject<T>() where T:GameGUIIElement
	{
		// 이타입의 key
		string keyname = typeof(T).Name;
		
		if(!m_addobjectManager.ContainsKey(keyname))
		{
			return false;
		}
		
		if(m_addobjectManager[keyname] == null)
		{
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// gui의 프리팹을 리턴한다.
	/// </summary>
	/// <returns>The GU.</returns>
	public GameObject GetGUIPrefabs<T>(string prefabsname = "") where T:GameGUIIElement
	{
		// 프리팹 이름을 따로 받았으므로 교체
		string keyname = typeof(T).Name;
		string findname = string.IsNullOrEmpty(prefabsname) ? keyname : prefabsname;

		// 이미 추가됨
		if(m_addobjectManager.ContainsKey(keyname))
		{
			return m_addobjectManager[keyname].MyObject;
		}
		
		GameObject returnobj = null;
		
		// 리소스 관리에 오브젝트가 존재하는지
		if(m_objectManager.ContainsKey(keyname))
		{
			returnobj = m_objectManager[keyname];
		}
		else
		{ 
			// 이미 만들어진 객체 로드
			string ObjectPath = GetObjectPath(findname);
			returnobj = Game.IManager<AssetManager>.Instance.Load<GameObject>(ObjectPath);

			if(returnobj == null)
			{
				Debug.LogError("not found gui : " + ObjectPath);
				return null;
			}

			// 객체 풀링
			m_objectManager.Add( keyname, returnobj );	
		}
		
		// 찾기 실패
		if(returnobj == null)
		{
			Debug.LogError("object null : " + findname);
			return null;
		}
		
		
		// 생성객체 기록
		if(!IsActiveObject(keyname))
		{	
			// 객체 생성
			returnobj = GameObject.Instantiate(returnobj) as GameObject;
			
			// 키 삭제
			m_activeobjectManager.Remove(keyname);
			
			// 객체 활성화
			m_activeobjectManager.Add(keyname,returnobj);
		}
		else
		{
			returnobj = m_activeobjectManager[keyname];
		}
		
		/// 캐쉬
		Transform ObjTrans 	= returnobj.transform;
		ObjTrans.parent 	= m_uiParents;
		ObjTrans.localPosition = Vector3.zero;
		ObjTrans.localScale 	= Vector3.one;
	
	
		return returnobj;
	}
	
	/// <summary>
	/// 관리자의 캐쉬를 지운다.
	/// </summary>
	public void ClearManager()
	{
		m_objectManager.Clear();
		m_addobjectManager.Clear();
		m_activeobjectManager.Clear();
	}
	
	// 아틀라스 추가
	public void AddAtlas()
	{
		UIAtlas[] atlas = Resources.FindObjectsOfTypeAll<UIAtlas>();
		for (int i = 0; i < atlas.Length; ++i)
		{
			if (mAtlasDic.ContainsKey(atlas[i].name) == true)
				continue;

			mAtlasDic.Add(atlas[i].name, atlas[i]);
		}

	}
	// 아틀라스 검색
	public UIAtlas GetAtlas( string AtlasName )
	{
		if (mAtlasDic.ContainsKey(AtlasName) == false)
		{
			return null;
		}

		return mAtlasDic[AtlasName];
	}



	/// <summary>
	/// 업데이트
	/// </summary>
	public override void OnUpdate ()
	{
		foreach(GameGUIIElement iter in m_addobjectManager.Values)
		{
			if(iter.MyObject.activeSelf)
			{	
				iter.OnUpdate();
			}
		}
	}
}
