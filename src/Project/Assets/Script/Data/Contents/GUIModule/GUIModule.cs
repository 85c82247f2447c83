using TORROVEL;
using Game;
using Game.Network;
using Share.Packet;
using System;


using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GUI Generater를 통해 상속
/// [생성은 Create로 관리되고 있으며 사용은 GetGUIElement로 통해 사용 가능합니다]
/// </summary>
public abstract class GameGUIIElement : MonoBehaviour
{	
	// 풀풀
	protected const int POOL_SECTION			= 300;
	protected const int POOL_SECTION_BUTTON		= 301;
	
	// 제품풀
	protected const int BASE_PRODUCT_ID			= 31;		

	// 리소스객체
	private GameObject m_myObject;
	private Transform m_myTrans;
	private GameLogicIElement m_myLogic;

	// 스테이지 풀링 
	protected static int POOL_STAGE = 0;


	protected static int POOL_CLEARROAD = 1;
	protected static int POOL_NEXTROAD	= 2;

	protected static int POOL_EMBLEM_ITEM_ID = 88;	// 획득아이템
	protected static int POOL_EMBLEM_ITEM_MATERIL_ID = 89;	// 재료
	protected static int POOL_EMBLEM_ITEM_TARGE_ID = 90;	// 대상

	protected static int POOL_PVPRANKITEM = 2000;	// 성장 랭킹 아이템
	protected static int POOL_PVPPVPREWARDITEM = 2200; // 대전 보상 아이템

	protected static int POOL_MAIL_SELECTREWARDITEM = 2300; // 메일 선택 보상 아이템

	protected static int MAILITEM_ID = 77; // 메일 선택 보상 아이템


	/// <summary>
	/// 초기화 함수.
	/// GUIManager의 GetElement함수로 처음 인스턴스를 생성했을때 호출된다.
	/// </summary>
	/// <remarks></remarks>
	public abstract void OnBegin();
	/// <summary>
	/// 업데이트 함수.
	/// GUIManager가 속한 Main Unit에서 호출된다
	/// </summary>
	/// <remarks></remarks>
	public abstract void OnUpdate();
	/// <summary>
	/// 종료 함수.
	/// 해당 UI를 GUIManager에서 OnEnd를 호출해줘야 불린다.
	/// </summary>
	/// <remarks></remarks>
	public abstract void OnEnd();
	
	// 오브젝트
	public GameObject MyObject {
		get { 
			if(m_myObject == null){
				m_myObject = this.gameObject;
			}
			return m_myObject;
		}
	}
	
	// 트랜스폼
	protected Transform MyTrans {
		get { 
			if(m_myTrans == null){
				m_myTrans = this.transform;
			}
			return m_myTrans;
		}
	}
	
	
	// UIPool
	private Game.GUI.GUIPool m_pool				= new Game.GUI.GUIPool();
	
	// 부모 오프셋
	private Vector3 m_guiOffSet				= Vector3.zero;
	
	// 부모위치 설정
	public Vector3 GUIOffSet
	{
		get{return m_guiOffSet;}
		protected set{m_guiOffSet = value;}
	}
	
	/// <summary>
	/// 로직
	/// </summary>
	public GameLogicIElement MyLoic
	{
		get{return m_myLogic;}
		set{m_myLogic = value;}
	}
	
	/// <summary>
	/// 레이어 변경설정
	/// </summary>
	public bool InitLayer { get; protected set; }
	
	/// <summary>
	/// 루트에 설정
	/// </summary> 
	public bool TopUIParents { get; protected set; }
	
	
	/// <summary>
	/// GUI 매니져를 통해 UI가 보여졌을 때 실행할 요소들
	/// </summary>
	public virtual void Show()
	{
		UITweener[] tweeners = MyObject.GetComponents<UITweener>();
		for(int ii=0; ii < tweeners.Length; ++ii)
		{
			tweeners[ii].ResetToBeginning();
			tweeners[ii].PlayForward();
		}
		
		MyObject.SetActive(true);
	}
	
	/// <summary>
	/// GUI 매니져를 통해 UI가 숨겨졌을 때 실행 할 요소들
	/// </summary>
	public virtual void Hide()
	{
		MyObject.SetActive(false);
	}
	
	public void ShowContentsOption()
	{
		ShowOption();
	}
	
	public void HideContentsOption()
	{
		HideOption();
	}
	
	protected Game.GUI.GUIPool UIPool
	{ 
		get{ 
			return m_pool;
		} 
	}
	
	/// <summary>
	/// 객체 파괴시
	/// </summary>
	public virtual void Relase()
	{
	}
	
	/// <summary>
	/// Show한 다음에 실행 할 요소들
	/// </summary>
	protected virtual void ShowOption()
	{
	}
	
	/// <summary>
	/// Hide한 다음에 실행 할 요소들
	/// </summary>
	protected virtual void HideOption()
	{
	}
	
	protected void SetLabelText(UILabel label, string txt)
	{
		if(label == null) return; // debug
		label.text	= txt;
	}

	protected void AddPacketReceiveEvent<T>(string urlCollection, Action receive) where T : IStoCPacket
	{
		if(SingleMonoBehaviour<Game.Network.Http>.Instance == null) return;
		m_packetreceiveList.Add( urlCollection, receive);
		SingleMonoBehaviour<Game.Network.Http>.Instance.AddReceiveForUI<T>(urlCollection, receive);
	}

	protected T CheckDefaultPacket<T>(string url )where T : Share.Packet.IStoCPacket
	{
		T getpacket = SingleMonoBehaviour<Game.Network.Http>.Instance.GetReceivePakcet<T>( url );
		
		if( getpacket == null || getpacket.ErrorCode != 0 )
			return null;

		return getpacket;
		
	}
	
	public void RemovePacketReceiveEvent(string urlCollection, Action receive)
	{
		SingleMonoBehaviour<Game.Network.Http>.Instance.RemoveReceiveForUI(urlCollection, receive);
	}


	public void AllRemovePacketReceiveEvent()
	{
		foreach(string urlCollection in m_packetreceiveList.Keys)
		{
			RemovePacketReceiveEvent(urlCollection,m_packetreceiveList[urlCollection]);
		}
	}


	private Dictionary<string,Action> m_packetreceiveList	= new Dictionary<string, Action>();

	void OnDestroy()
	{
		AllRemovePacketReceiveEvent();
	}

	public virtual void OnDefaultEnd()
	{
	}
}


namespace Game.GUI
{
	public abstract class IElement : MonoBehaviour
	{
		public abstract void OnBegin();
		public abstract void OnUpdate();
		public abstract void OnEnd();

		// 스테이지 풀링 
		protected static int POOL_STAGE = 0;


		protected static int POOL_CLEARROAD = 1;
		protected static int POOL_NEXTROAD	= 2;
		
		protected static int POOL_EMBLEM_ITEM_ID = 88;	// 획득아이템
		protected static int POOL_EMBLEM_ITEM_MATERIL_ID = 89;	// 재료
		protected static int POOL_EMBLEM_ITEM_TARGE_ID = 90;	// 대상
		
		protected static int POOL_PVPRANKITEM 			= 2000;	// 성장 랭킹 아이템
		protected static int POOL_PVPPVPREWARDITEM 		= 2200; // 대전 보상 아이템
		
		protected static int POOL_MAIL_SELECTREWARDITEM = 2300; // 메일 선택 보상 아이템
		
		protected static int MAILITEM_ID 				= 77; // 메일 선택 보상 아이템

		
		// UIPool
		private GUI.GUIPool m_pool				= new GUI.GUIPool();

		public virtual void Show()
		{
			UITweener[] tweeners = gameObject.GetComponents<UITweener>();

			for(int ii=0; ii < tweeners.Length; ++ii)
			{
				tweeners[ii].tweenFactor = 0.0f;
				tweeners[ii].ResetToBeginning();
				tweeners[ii].PlayForward();
			}

			gameObject.SetActive(true);
		}
		
		/// <summary>
		/// GUI 매니져를 통해 UI가 숨겨졌을 때 실행 할 요소들
		/// </summary>
		public virtual void Hide()
		{
			gameObject.SetActive(false);
		}
		
		public void ShowContentsOption()
		{
			ShowOption();
		}
		
		public void HideContentsOption()
		{
			HideOption();
		}
		
		protected GUI.GUIPool UIPool
		{ 
			get{ 
				return m_pool;
			} 
		}
		
		/// <summary>
		/// 객체 파괴시
		/// </summary>
		public virtual void Relase()
		{
		}
		
		/// <summary>
		/// Show한 다음에 실행 할 요소들
		/// </summary>
		protected virtual void ShowOption()
		{
		}
		
		/// <summary>
		/// Hide한 다음에 실행 할 요소들
		/// </summary>
		protected virtual void HideOption()
		{
		}
		
		protected void SetLabelText(UILabel label, string txt)
		{
			if(label == null) return; // debug
			label.text	= txt;
		}
	}

	/// <summary>
	/// 이미지 스트링 연결시켜 줌
	/// </summary>
	class ImageStringConnect : MonoBehaviour {

		/// <summary>
		/// EXT_ImageTable의 Index 값입력
		/// </summary>
		public int EXT_StringIndex;

		void Awake () {
		
		}
		
		// Use this for initialization
		void Start () {
			
			UISprite MySprite = gameObject.GetComponent<UISprite>();
			if(null == MySprite)
				return;

			Game.Table.UIImageString UIImageString = Game.Table.Manager.Get<Game.Table.UIImageString>(EXT_StringIndex);
			
			if( null == UIImageString )
				return;

			UIAtlas UsingAtlas = IManager<GUIManager>.Instance.GetAtlas(UIImageString.AtalsName);

			if(null == UsingAtlas)
			{
				return;
			}

			if(MySprite.atlas.name != UsingAtlas.name)
			{
				MySprite.atlas = UsingAtlas;
			}

			MySprite.spriteName = UIImageString.SprName;

			MySprite.MakePixelPerfect();	
		}		
	}

	public class IntIndex : MonoBehaviour {		

		public int m_index;

		public int Index
		{
			get{return m_index;}
			set{m_index = value;}
		}

		static IntIndex FindParentsIndex(GameObject obj)
		{
			GameObject ParentsObj	= obj;
			
			IntIndex GetIndex = ParentsObj.GetComponent<IntIndex>();
			
			while(GetIndex == null)
			{
				if(ParentsObj.transform.parent == null)
				{
					return null;
				}
				
				ParentsObj = ParentsObj.transform.parent.gameObject;
				
				GetIndex = ParentsObj.GetComponent<IntIndex>();
			}

			return GetIndex;
		}
	}
	
	/// <summary>
	/// 네트워크용 진행상황창
	/// </summary>
	class NetworkProgress : IHttpProgress
	{
		public override void OnStart()
		{
			SceneLoading.Show_From_Packet();
		}

		public override void OnTimeOut(ICtoSPacket packet, string err, Func<string, string> ErrAction, NetworkRequestGroup ReqGroup, bool bTimeOut )
		{
			if(!bTimeOut)
			{
				SingleMonoBehaviour<Game.Network.Http>.Instance.SendLog(packet.Url(), err);
			}
			else
			{
				SingleMonoBehaviour<Game.Network.Http>.Instance.SendLog(packet.Url(), "TimeOut!!");
			}
			
			Action OKAction = () => { 
				// 재시도

				SingleMonoBehaviour<Game.Network.Http>.Instance.SendReTry(packet, true, ReqGroup);
				
			};

			Action CancelAction = () => { 
				// 종료
				SingleMonoBehaviour<Game.Network.Http>.Instance.ClearQueue();

				string ReturnString = string.Empty;
				// 에러 처리할 내역이 있나?
				if(ErrAction != null)
				{
					ReturnString = ErrAction.Invoke(err);
				}

				// 무시
				if(ReturnString == "TitleFrame")
				{
				}
				// 타이틀로 돌아간다.
				else
				{
					SingleMonoBehaviour<SceneManager>.Instance.ChangeScene(E_Scene.Title, true);
				}
			};

			OnEnd();


			if( Application.internetReachability == NetworkReachability.NotReachable )
			{
				Debug.Log( "NetworkReachability.NotReachable!!" );
				MessageBox.ShowOKCancel_S("네트워크에 접속된 상태가 아닙니다.\n네트워크 연결후 다시 시도해주세요.", OKAction, CancelAction, "재시도", "종료", true);
				return;
			}

			int ErrorCode = 0;
			string ErrMessage = string.Empty;

			if(Url_ErrID.mUrlID.ContainsKey(packet.Url()))
			{
				ErrorCode		= Url_ErrID.mUrlID[packet.Url()];
				ErrMessage	= string.Format("오류번호[{0}]",ErrorCode);
			}
			else
			{
				ErrMessage = packet.Url().Replace("/",".").Remove(0,1);
			}
			
			if(bTimeOut)
			{
				MessageBox.ShowOKCancel_S("네트워크에 접속된 상태가 아닙니다.\n네트워크 연결후 다시 시도해주세요.\n" + ErrMessage, OKAction, CancelAction, "재시도", "종료", true);
			}
			else
			{
				MessageBox.ShowOKCancel_S( string.Format("통신중 오류가 발생하였습니다.\n{0}\n{1}", ErrMessage, err), OKAction, CancelAction, "재시도", "종료", true);
			}

		}
		
		public override void OnError(string message)
		{
			MessageBox.ShowOK(message, null, null);
		}
		
		public override void OnEnd()
		{
			SceneLoading.Hide_From_Packet();
		}
		
		bool DoitSendErrAction(string err)
		{
			if(err == "couldn't connect to host")
				return true;

			return false;
		}
	}

	/// <summary>
	/// Scene Loading 하는 곳
	/// </summary>
	public class SceneLoading
	{
		static GameObject m_controller		= null;
		static GameObject m_controller_scene = null;
		static UISpriteAnimation m_animation = null;

		public static bool IsVisible = false;

		static GameObject m_root = null;

		//	패킷 로딩용
		public static void Init(GameObject root, string prefabName, string prefabName_s)
		{
			m_root				= root;
			
			// Controller 프리팹 생성
			GameObject prefab	= Resources.Load(prefabName) as GameObject;
			m_controller		= GameObject.Instantiate(prefab) as GameObject;
			m_controller.transform.parent		= m_root.transform;
			m_controller.transform.position	= Vector3.zero;
			GameUtil.SetGameObjectLayer(m_controller, m_root.layer);

			m_controller.SetActive(false);

			//	씬 로딩용
			GameObject prefab_s	= Resources.Load(prefabName_s) as GameObject;
			m_controller_scene	= GameObject.Instantiate(prefab_s) as GameObject;
			m_controller_scene.transform.parent	= m_root.transform;
			m_controller_scene.transform.position	= Vector3.zero;
			GameUtil.SetGameObjectLayer(m_controller_scene, m_root.layer);
			m_controller_scene.SetActive(false);
		}

		public static void Final()
		{
			m_root = null;
			GameObject.Destroy(m_controller);
		}

		//	씬 로딩
		public static void Hide_From_Scene()
		{
			if( m_controller_scene )
				m_controller_scene.SetActive(false);
		}
		public static void Show_From_Scene()
		{
			if( m_controller_scene )
				m_controller_scene.SetActive(true);
		}

		//	패킷 로딩
		public static void Show_From_Packet()
		{
			if( m_controller != null )
			{
				m_controller.SetActive(true);
				IsVisible = true;
			}
		}

		//	로딩 중인가
		public static bool IsSceneLoading()
		{
			if( m_controller != null && m_controller.activeInHierarchy )
				return true;

			if( m_controller_scene != null && m_controller_scene.activeInHierarchy )
				return true;

			if( Game.Battle.Loading.IsSecneLoading )
				return true;

			if( SingleMonoBehaviour<SceneManager>.Instance.SceneType == E_Scene.Patch )
				return true;

			return false;
		}

		public static void Hide_From_Packet()
		{
			if( m_controller != null )
			{
				m_controller.SetActive(false);	
				IsVisible = false;
			}
		}
	}

	public class LongIndex : MonoBehaviour {		
		
		private long m_index;
		
		public long Index
		{
			get{return m_index;}
			set{m_index = value;}
		}
	}

	/// <summary>
	/// GUI 매니저
	/// </summary>
	public class Manager : IManager<Manager>
	{
		GameObject m_globalUI								= null;
		Dictionary<int, GameGUIIElement> m_elements			= new Dictionary<int, GameGUIIElement>();

		public Manager()
		{
		}
		
		/// <summary>
		/// Generate Global UI.
		/// </summary>
		/// <param name="layerName">Layer name.</param>
		/// <param name="cullingMasks">Culling masks.</param>
		public GameObject GenerateGlobalUI(string layerName, params string[] cullingMasks)
		{
			m_globalUI = Common.CreateRoot("Common UI Root", 1000000, layerName, cullingMasks);
			GameObject.DontDestroyOnLoad(m_globalUI);
			return m_globalUI;
		}
		
		/// <summary>
		/// Attachs the message box prefab.
		/// </summary>
		/// <param name="name">Name.</param>
		public void AttachMessageBoxPrefab(string name)
		{
			MessageBox.Init(m_globalUI, name);
		}

		public void AttachPopupUIPrefab(string name)
		{
			Popup.Init( m_globalUI, name );
		}

		/// <summary>
		/// 툴팁 프리팹
		/// Prefab은 기본 라인이고 prefab_mid는 
		/// 라인 사이에 들어가는 중간라인임
		/// </summary>
		/// <param name="name">Name.</param>
		public void AttachTooltipPrefab(string name, string midPrefab)
		{
			Tooltip.Init(m_globalUI, name, midPrefab);
		}

		/// <summary>
		/// Attachs the scene loading prefab.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="name_s">Name_s.</param>
		public void AttachSceneLoadingPrefab(string name, string name_s)
		{
			SceneLoading.Init(m_globalUI, name, name_s);
		}
		
		/// <summary>
		/// Attachs the touch point prefab.\
		/// UI클릭시 클릭포인트 이펙트 
		/// </summary>
		/// <param name="name">Name.</param>
		public void AttachTouchPointPrefab(string name )
		{
			TouchPoint.Init(m_globalUI, name);
		}
		
		public override void OnBegin ()
		{	
			// 클릭 사운드를 붙인다.
			GUISound.AttachClickSound();
		}
	
		public override void OnFixedUpdate()
		{
			foreach(GameGUIIElement iter in m_elements.Values)
			{
				if(iter.gameObject.activeSelf)
				{	
					iter.OnUpdate();
				}
			}
			
			IManager<GUIManager>.Instance.OnUpdate();

			TouchPoint.Update();
		}
		
		public override void OnEnd()
		{
			foreach(GameGUIIElement iter in m_elements.Values)
			{
				iter.OnEnd();
			}
			
			MessageBox.Final();
			SceneLoading.Final();
			TouchPoint.Final();
			
			GameObject.Destroy(m_globalUI);
		}
		
		public override void OnPrevScene ()
		{
			foreach(GameGUIIElement it in m_elements.Values) 
			{
				it.Relase();
			}
			
			m_elements.Clear();
		}
		
		public override void OnNextScene ()
		{	
		}
	}
}
