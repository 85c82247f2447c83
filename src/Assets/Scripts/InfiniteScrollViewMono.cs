using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 無限リストシステムのスクロールビューのデータ管理(親にアタッチする)
/// </summary>
public class InfiniteObjectInfo : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// メッセージを送りたいオブジェクト
	/// </summary>
	protected GameObject m_messageeventObject = null;
	public GameObject MessageEventObject{
		protected get{return m_messageeventObject;}
		set{ m_messageeventObject = value;}

	}
}


/// <summary>
/// Infinite scroll view mono.
/// </summary>
/// <typeparam name="T">The 1st type parameter.</typeparam>
public class InfiniteScrollViewMono<T>:GameGUIIElement where T:InfiniteObjectInfo
{
	/// <summary>
	/// The m_scroll view object.
	/// </summary>
	public GameObject m_ScrollViewObject;
	/// <summary>
	/// The m_message target object.
	/// </summary>
	public GameObject m_MessageTargetObject{
		get;
		set;
	}

	/// <summary>
	/// Gets the scroll view.
	/// </summary>
	/// <value>The scroll view.</value>
	public InfiniteScrollView ScrollView {
		get;
		set;
	}
	
	/// <summary>
	/// The m_infiniteobj list.
	/// </summary>
	protected List<T> m_infiniteobjList;
	
	/// <summary>
	/// Awakes the infinite.
	/// </summary>
	public void AwakeInfinite ()
	{
		//NGUIの無限リスト処理  //初期化処理内をOVERRIDE化
		this.ScrollView = m_ScrollViewObject.GetComponent <InfiniteScrollView>();
		ScrollView.SetCall = InitObjectFunc;

		var uiscrollview = m_ScrollViewObject.GetComponent <UIScrollView>();
		uiscrollview.GetContentsSizeFunc = null;
		uiscrollview.GetContentsSizeFunc = ScrollView.GetContentsSize;
		uiscrollview.GetViewPositionFunc = null;
		uiscrollview.GetViewPositionFunc = ScrollView.GetViewPosition;
	}

	/// <summary>
	/// Inits the infinite.
	/// </summary>
	protected void InitInfinite ()
	{
		T[] infobjcomponents = m_ScrollViewObject.GetComponentsInChildren <T>(true);
		m_infiniteobjList = new List<T>(infobjcomponents);
		m_infiniteobjList.Sort((x, y) => x.gameObject.name.CompareTo(y.gameObject.name));

		foreach(var iterator in m_infiniteobjList)
		{
			iterator.MessageEventObject = (m_MessageTargetObject == null)?this.gameObject:m_MessageTargetObject;
		}
	}
	
	/// <summary>
	/// Inits the object func.
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="datapos">Datapos.</param>
	protected virtual void InitObjectFunc (GameObject obj, int datapos)
	{
		InitObject (obj, datapos);
	}
	
	/// <summary>
	/// Inits the object.
	/// </summary>
	/// <returns>The object.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="datapos">Datapos.</param>
	protected virtual T InitObject (GameObject obj, int datapos)
	{
		T info = obj.GetComponent<T>();

		return info;
	}

	
	/*オーバーライド化*/
	/// <summary>
	/// Inits the data infinite.
	/// </summary>
	protected virtual void InitDataInfinite ()
	{
	}
	
	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public virtual void Initialize ()
	{
	}
	
	#region GameGUIIElement implementation
	/// <summary>
	/// Raises the begin event.
	/// </summary>
	public override void OnBegin ()
	{
	}
	
	/// <summary>
	/// Raises the update event.
	/// </summary>
	public override void OnUpdate ()
	{
	}
	
	/// <summary>
	/// Raises the end event.
	/// </summary>
	public override void OnEnd ()
	{
	}
	#endregion
}
