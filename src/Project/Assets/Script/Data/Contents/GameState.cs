/*
 * Base for in-game states: subclasses override Enter and Exit, set ObjectName and StateID, then
 * call SetUIPrefabs to load that GUI asset and keep its T component as MyElement.
 */
using UnityEngine;
using Game;

/// <summary>
/// 인게임 스테이트
/// </summary>
public class GameState
{
	// ui폴더
	private const string GUI_FOLDER = "Resources/GUI/";

	private GameGUIIElement m_myElement	= null;
	private string m_objectName = string.Empty;
	private GameStateID m_stateID;
	
	public GameState()
	{
		m_stateID = GameStateID.None;
	}
	
	public string ObjectName
	{
		get{return m_objectName;}
		protected set{m_objectName = value;}
	}
	
	public GameStateID StateID
	{
		get{return m_stateID;}	
		protected set{m_stateID = value;}
	}
	
	/// <summary>
	/// 입장시 처리
	/// </summary>
	public virtual void Enter()
	{
	}
	
	/// <summary>
	/// 퇴장시 처리
	/// </summary>
	public virtual void Exit()
	{
	}

	public GameGUIIElement MyElement
	{
		get
		{
			return m_myElement;
		}
		
		private set
		{ 
			m_myElement = value;
		}
	}

	private string GetObjectPath(string name)
	{
		return string.Format("{0}{1}",GUI_FOLDER,name);
	}

	/// <summary>
	/// 객체 로드 
	/// </summary>
	protected T SetUIPrefabs<T>() where T :GameGUIIElement
	{
		// Path is GUI_FOLDER plus ObjectName, so "Main" gives "Resources/GUI/Main"; ObjectName
		// must be set first.
		string openPath		= GetObjectPath(m_objectName);
		GameObject StateObj	= IManager<AssetManager>.Instance.Load<GameObject>(openPath);
		if(StateObj == null)
		{
			Debug.LogError("not found gui : " + openPath);
			return null;
		}
		
		// A missing T component yields null and clears MyElement, while a failed load leaves
		// MyElement unchanged.
		T ReturnClass		= StateObj.GetComponent<T>();
		MyElement = ReturnClass;
		
		/// 타입 반환
		return ReturnClass;
	}
}
