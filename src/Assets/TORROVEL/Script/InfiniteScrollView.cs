/*
 * Displays DataNum items with a fixed pool of child objects under an NGUI UIGrid by recycling
 * children as they scroll out of view. Each child's name is its four-digit data index, so sorting
 * by name orders the pool, and the lowest and highest names mark the shown range. Awake runs
 * SetChild to collect the pool. InitData or ResetPosition then assigns indices and fills each
 * child through SetCall. Update checks the scroll bounds every frame and moves children that left
 * the panel to the opposite end, giving them new indices. GetContentsSize and GetViewPosition
 * scale UIScrollView's measurements to the full data count, and m_StartPosition serves every step
 * as the index most recently assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 無限リストビューのコンポネント。NGUIのUIScrollViewとUIGridは適当に作っておいて下さい(初期値とかはいりません)。
/// </summary>
public class InfiniteScrollView : MonoBehaviour
{
	/// <summary>
	/// 動く方向
	/// </summary>
	public UIScrollView.Movement m_Movement = UIScrollView.Movement.Horizontal;
	/// <summary>
	/// このComponentが設定されているGameObject；を呼んでください
	/// </summary>
	public UIGrid m_Grid;
	/// <summary>
	/// このComponentが設定されているGameObject；を呼んでください
	/// </summary>
	public UIScrollView m_Scroll;
	/// <summary>
	/// Receives the child to fill and the data index it now shows.
	/// </summary>
	public delegate void SettingCall(GameObject item,int SetNum);
	/// <summary>
	/// セット番号が返る
	/// </summary>
	public int m_DataNum = 0;
	/// <summary>
	/// The recycled pool. ObjectSortName and MoveMaxPer reorder it by name, so its order can change
	/// between frames.
	/// </summary>
	private List<GameObject> m_Childs = new List<GameObject>();

	/// <summary>
	/// 最大数値
	/// </summary>
	private int m_MaxPerDataNum   = 0;
	/// <summary>
	/// Data番号
	/// </summary>
	private int m_StartPosition   = 0;
	/// <summary>
	/// UiGridのオブジェクトのセル調整(NGUIの法からとってきています)
	/// </summary>
	private float m_Cell          = 0;
	/// <summary>
	/// コールバック設定(Childrenの数が足りないと　ComponentのDataNumさえ設定しておけば足りないオブジェクトの補充をします)
	/// </summary>
	private InfiniteScrollView.SettingCall m_SetCall = null;
	/// <summary>
	/// 最終処理に走る関数処理定義(ネット通信処理とかその時に走れる関数)
	/// </summary>
	private Action m_LastCallBack = null;
	/// <summary>
	/// m_Gridにセットしている MaxParLineの値
	/// </summary>
	private int m_MaxPer = 0;
	/// <summary>
	/// 最終確認の移動方向
	/// </summary>
	private bool m_lastupdateLeftOrUp = false;



	/// <summary>
	/// Gets or sets the num.
	/// </summary>
	/// <value>The num.</value>
	public int DataNum {
		get {return m_DataNum ;}
		set {m_DataNum = value;}
	}
	
	/// <summary>
	/// Gets the set fist to last position.
	/// </summary>
	/// <value>The set fist to last position.</value>
	public int SetFistToLastPosition {
		// After InitData or ResetPosition this is one past the last index assigned; after a scroll
		// move it is the index just assigned.
		get {return m_StartPosition;}
	}
	
	/// <summary>
	/// Gets or sets the set call.
	/// </summary>
	/// <value>The set call.</value>
	public InfiniteScrollView.SettingCall SetCall {
		get {return m_SetCall;}
		set {m_SetCall = value;}
	}
	
	/// <summary>
	/// Gets or sets the last call back.
	/// </summary>
	/// <value>The last call back.</value>
	public System.Action LastCallBack {
		get {return m_LastCallBack;}
		set {m_LastCallBack = value;}
	}

	/// <summary>
	/// The pool must be collected before InitData or ResetPosition, because both walk m_Childs.
	/// </summary>
	void Awake () {
		SetChild();
	}
	
	/// <summary>
	/// Sets the child.
	/// </summary>
	public void SetChild () {
		m_StartPosition = 0;
		m_Childs.Clear();

		// m_Cell is the step along the scroll axis that is used to place a recycled child one cell
		// beyond the end child.
		if(m_Movement == UIScrollView.Movement.Horizontal)	{
			m_Cell = m_Grid.cellWidth;
		}else if(m_Movement == UIScrollView.Movement.Vertical){
			m_Cell = m_Grid.cellHeight;
		}
		for(int i = 0; i < m_Grid.transform.childCount; i++) {
			GameObject Objchild = m_Grid.transform.GetChild(i).gameObject;
			// Zero padding keeps string order equal to numeric order, but only for indices 0 to
			// 9999.
			Objchild.name = string.Format("{0:D4}",m_StartPosition);
			m_StartPosition++;
			m_Childs.Add(Objchild);
		}

		m_Grid.Reposition();
	}

	/// <summary>
	/// ScrollViewの初期化動作では外部からデータの数を取得出来るので、ここで。
	/// </summary>
	public void InitData()
	{
		// Child slots at or beyond DataNum are hidden; the rest get indices from 0. Example: 10
		// children with DataNum 3 show indices 0–2 and hide 7 children.
		m_lastupdateLeftOrUp = false;

		m_StartPosition = 0;
		for(int i = 0; i < m_Childs.Count; i++){
			if(m_DataNum <= i) {
				m_Childs[i].SetActive(false);
			}else{
				m_Childs[i].SetActive(true);
				m_Childs[i].name = string.Format("{0:D4}",m_StartPosition);

				ChildCallBack( m_Childs[i] , m_StartPosition );
				m_StartPosition++;
			}
		}

		//UIGridの表示数取得 
		m_MaxPer = m_Grid.maxPerLine;
		// Rounds DataNum up to a whole number of grid rows. Example: DataNum 7, maxPerLine 3 gives
		// 7 % 3 = 1, so (2 + 1) * 3 = 9. When maxPerLine is 0, the previous value stays.
		if( m_MaxPer != 0 ){

			//受け取ったデータを 割ってあまりが出る場合は + 表示数
			m_MaxPerDataNum = m_DataNum % m_MaxPer == 0 ? m_DataNum : ( m_DataNum / m_MaxPer + 1 ) * m_MaxPer;
		}

		m_Grid.Reposition();
		m_Scroll.ResetPosition();
	}
	
	/// <summary>
	/// Directry Dataのリセットポジションで、データが足りない場合途中から追加して生成が走る
	/// </summary>
	/// <param name="call">Call.</param>
	public void ResetPosition(Action call)
	{
		// Layout is rebuilt from index 0 before the callback runs.
		ResetPosition(0);

		if(call != null) 
		{	    
			call();
		}
	}

	/// <summary>
	/// Sets the position.
	/// </summary>
	/// <param name="startposition">Startposition.</param>
	public void ResetPosition (int startposition)
	{
		// Like InitData, but indices start at startposition, and m_MaxPerDataNum is not
		// recomputed. Visibility here depends on the slot number, yet ChildCallBack still hides
		// slots whose index reaches DataNum. Example: 5 children, DataNum 10, start 8 show 8 and 9
		// and hide 10–12.
		m_lastupdateLeftOrUp = false;

		m_StartPosition = startposition;
		for( int i = 0; i < m_Childs.Count; i++) {
			if(m_DataNum <= i)
			{
				m_Childs[i].SetActive(false);
			}else{
				m_Childs[i].SetActive(true);
				
				m_Childs[i].name = string.Format("{0:D4}",m_StartPosition);
				ChildCallBack( m_Childs[i] , m_StartPosition );
				m_StartPosition++;
			}
		}
		
		m_Grid.Reposition();
		m_Scroll.ResetPosition();
	}


	/// <summary>
	/// Gets the contents size.
	/// </summary>
	/// <returns>The contents size.</returns>
	/// <param name="contentssize">Contentssize.</param>
	public float GetContentsSize( float contentssize)
	{	
		// Scales the measured size, which covers only the pooled rows, to all data rows. Example:
		// 6 children, maxPer 3 and m_MaxPerDataNum 30 give 2 pooled rows and 10 data rows, so 200
		// becomes 200 / 2 * 10 = 1000. The input is returned unchanged when there is no row limit
		// or the pool outnumbers the data.
		if(m_MaxPerDataNum == 0 || m_MaxPer == 0 )
		{
			return contentssize;
		}

		if ( m_Childs.Count > m_MaxPerDataNum) return contentssize;

		int ObjectLine = m_MaxPerDataNum / m_MaxPer ;
		int objLine = m_Childs.Count / m_MaxPer;

		return contentssize / objLine * ObjectLine ;
	}

	/// <summary>
	/// Gets the view position.
	/// </summary>
	/// <returns>The view position.</returns>
	/// <param name="contentssize">Contentssize.</param>
	/// <param name="ismin">If set to <c>true</c> ismin.</param>
	public float GetViewPosition(float contentssize , bool ismin)
	{
		if( m_MaxPerDataNum == 0 || m_MaxPer == 0 ) {
			return 0;
		}

		if ( m_Childs.Count > m_MaxPerDataNum ) return 0;

		// The names are swapped compared with GetContentsSize: here ObjectLine counts pooled rows
		// and objLine counts data rows.
		int ObjectLine = m_Childs.Count / m_MaxPer;
		int objLine = m_MaxPerDataNum / m_MaxPer;
		
		// After a move toward the start, m_StartPosition is the first shown index; otherwise it is
		// the last, so Count - 1 is subtracted. Example: 6 children, maxPer 3, 30 data rows' worth
		// of items, forward move, index 11 gives 11 - 5 = 6, which is row 2. The min side is then
		// content * 2 / 10 and the other side content * (10 - 2 - 2) / 10.
		int startpos =  m_StartPosition - ( m_lastupdateLeftOrUp ? 0  : m_Childs.Count - 1 );
		startpos = startpos / m_MaxPer;
	
		if(ismin){
			return contentssize * (int)startpos / objLine; 	
		}else{
			return contentssize * (objLine - (int)startpos - ObjectLine)/ objLine;
		}
	}

	/// <summary>
	/// Assumes m_StartPosition holds the pool's last index and steps it back to the first, clamping
	/// at 0. SetCall then runs again with consecutive indices. Example: 5 children at 12 refill
	/// 8–12. Names and positions are left unchanged.
	/// </summary>
	public void ResetSetting()
	{
			//現在のポジション位置を最後のオブジェクトと同じ方にし、2000になる前に、先頭からオブジェクト表示し2500になった場合の警戒体制をとる
			m_StartPosition = m_StartPosition < m_Childs.Count - 1? m_StartPosition = 0: m_StartPosition - (m_Childs.Count - 1);

			for(int i = 0; i < m_Childs.Count; i++){
				if(m_DataNum <= i) {
					continue;
				}
				
				ChildCallBack( m_Childs[i] , m_StartPosition );
				m_StartPosition++;
			}
	}


	// Update is called once per frame
	void Update () 
	{
		// With no data there is nothing to recycle or report.
		if (this.m_DataNum <= 0) return;

		// A nonzero offset means the content has passed a panel edge. Its sign picks the LeftOrUp
		// direction. The grid path moves whole rows when maxPerLine is set; otherwise single
		// children move.
		Vector3 pos = m_Scroll.panel.CalculateConstrainOffset(m_Scroll.bounds.min, m_Scroll.bounds.max);

		if(m_Movement == UIScrollView.Movement.Horizontal)
		{
			if (pos.x > 0f) 
			{
				if( m_MaxPer != 0)
				{
					MoveMaxPer(false);
				}else{
					MoveChild(false);
				}

			} 
			else if (pos.x < 0f) 
			{
				if( m_MaxPer != 0){
					MoveMaxPer(true);
				}
				else{
					MoveChild(true);
				}
			}
		}
		else if(m_Movement == UIScrollView.Movement.Vertical)
		{
			if (pos.y < 0f) 
			{
				if( m_MaxPer != 0)
				{
					MoveMaxPer(false);
				}else{
					MoveChild(false);
				}
				
			} 
			else if (pos.y > 0f) 
			{
				if( m_MaxPer != 0){
					MoveMaxPer(true);
				}else{
					MoveChild(true);
				}
			}

			// Vertical only: once the view is past the bottom and the highest index is the last
			// item, LastCallBack runs once and is cleared, so it must be assigned again to fire
			// again.
			int ObjectLast = ObjectSortName(false);
			if (pos.y < 0f && ObjectLast + 1 == m_DataNum
			    && m_LastCallBack != null) {
				m_LastCallBack();
				m_LastCallBack = null;
			}
		}


		//その時に応じてスプリング機能を早めます。
		int childMin = this.ObjectSortName(true);
		int ChildMax = this.ObjectSortName(false);

		// While neither the first nor the last item is in the pool, the scroll view's spring is
		// disabled, so content in the middle of the list is not pulled back.
		if ( childMin > 0 && ChildMax < m_DataNum -1){
			m_Scroll.DisableSpring();
		}

	}


	/// <summary>
	/// オブジェクト名で比較する
	/// </summary>
	private int SortByName(GameObject lhs, GameObject rhs)
	{
		return string.Compare(lhs.name, rhs.name);
	}


	/// <summary>
	/// スクロールビューの動きに応じて位置を変更する処理
	/// </summary>
	/// <param name="LeftOrUp">If set to <c>true</c> left or up.</param>
	private void MoveMaxPer(bool LeftOrUp){
		// The pool is sorted by name. For the first child of each row, if it lies further outside
		// the panel than its own size, one child is recycled per slot in that row. Moving toward
		// the start, the highest-named child takes min - 1 and goes one cell before the end child.
		// Moving toward the end, the lowest-named child takes max + 1. Because ObjectSortName
		// sorts the pool again after each rename, the next slot picks the next child. localpos is
		// computed once per row, so a row shares one axis coordinate and keeps its cross-axis
		// coordinate.
		int sortname = 0;
		int maxpar = m_Grid.maxPerLine;
		
		if( maxpar == 0 ) {maxpar = 1;}
		
		//子供のオブジェクトの位置を逆算して、動かす量を判定
		//移動させる条件を探す
		m_Childs.Sort(SortByName);



		//移動検索
		for(int i = 0; i < m_Childs.Count; i = i + maxpar){
			Bounds bounds  = NGUIMath.CalculateRelativeWidgetBounds(m_Scroll.panel.transform,m_Childs[i].transform);
			Vector3 topt = m_Scroll.panel.CalculateConstrainOffset(bounds.min, bounds.max);

			float localpos = 0;

			if(m_Movement == UIScrollView.Movement.Horizontal)
			{
				if( LeftOrUp ){
					localpos = First(true) - m_Cell;
				}else{
					
					localpos = First(false) + m_Cell;
				}
				
			}else{
				if( LeftOrUp ){
					localpos = First(true) + m_Cell;
				}else{
					localpos = First(false) - m_Cell;
				}
			}


			for(int l = i; l < i + maxpar; l++)
			{
			if(m_Movement == UIScrollView.Movement.Horizontal)
			{
				if(Mathf.Abs(topt.x) <= bounds.size.x) continue;
				if( LeftOrUp ){
					sortname = ObjectSortName(true);
					if(sortname - 1 >= 0){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname - 1;
						ChildCallBack( m_Childs[m_Childs.Count - 1] , m_StartPosition );
						m_Childs[m_Childs.Count - 1].name = string.Format("{0:D4}",sortname - 1);
						m_Childs[m_Childs.Count - 1].transform.localPosition = new Vector3(localpos , m_Childs[m_Childs.Count - 1].transform.localPosition.y );
					}

				}else{
					sortname = ObjectSortName(false);
					if(sortname + 1 < m_DataNum){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname + 1;
						ChildCallBack( m_Childs[0] , m_StartPosition );
						m_Childs[0].name = string.Format("{0:D4}",sortname + 1);
						m_Childs[0].transform.localPosition = new Vector3( localpos , m_Childs[0].transform.localPosition.y );
					}else if( sortname + 1 < m_MaxPerDataNum ){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname + 1;
						ChildCallBack( m_Childs[0] , m_StartPosition );
						m_Childs[0].name = string.Format("{0:D4}",sortname + 1);
						m_Childs[0].transform.localPosition = new Vector3( localpos , m_Childs[0].transform.localPosition.y );
					}
				}
			}else if(m_Movement == UIScrollView.Movement.Vertical)
			{
				if(Mathf.Abs(topt.y) <= bounds.size.y)continue;
				if( LeftOrUp ){
					sortname = ObjectSortName(true);
					if(sortname - 1 >= 0){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname - 1;
						ChildCallBack( m_Childs[m_Childs.Count - 1] , m_StartPosition	);
						m_Childs[m_Childs.Count - 1].name = string.Format("{0:D4}",sortname - 1);
						m_Childs[m_Childs.Count - 1].transform.localPosition = new Vector3( m_Childs[m_Childs.Count - 1].transform.localPosition.x , localpos );
					}
				}else if(!LeftOrUp ){
					sortname = ObjectSortName(false);
					if(sortname + 1 < m_DataNum){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname + 1;
						ChildCallBack( m_Childs[0] , m_StartPosition );
						m_Childs[0].name = string.Format("{0:D4}",sortname + 1);
						m_Childs[0].transform.localPosition = new Vector3( m_Childs[0].transform.localPosition.x , localpos );
					}else if( sortname + 1 < m_MaxPerDataNum ){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname + 1;
						ChildCallBack( m_Childs[0] , m_StartPosition );
						m_Childs[0].name = string.Format("{0:D4}",sortname + 1);
						m_Childs[0].transform.localPosition = new Vector3( m_Childs[0].transform.localPosition.x , localpos );
					}
				}
			}
			}
		}




	}
	
	/// <summary>
	/// Single-line version for a grid with no row limit. ObjectName reads the names without
	/// reordering m_Childs, so slot i stays the same child throughout the loop. A moved child's
	/// cross-axis coordinate is set to 0.
	/// </summary>
	private void MoveChild(bool LeftOrUp) {
		int sortname = 0;
		for(int i = 0; i < m_Childs.Count; i++) {
			Bounds bounds  = NGUIMath.CalculateRelativeWidgetBounds(m_Scroll.panel.transform,m_Childs[i].transform);
			Vector3 topt = m_Scroll.panel.CalculateConstrainOffset(bounds.min, bounds.max);
			if(m_Movement == UIScrollView.Movement.Horizontal)
			{
				if(Mathf.Abs(topt.x) <= bounds.size.x) continue;
				if( LeftOrUp ){
					sortname = ObjectName(true);
					if(sortname - 1 >= 0){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname - 1;
						ChildCallBack( m_Childs[i] , m_StartPosition );
						m_Childs[i].name = string.Format("{0:D4}",sortname - 1);
						m_Childs[i].transform.localPosition = new Vector3(First(true) -m_Cell  , 0 );
					}
				}else{
					sortname = ObjectName(false);
					if(sortname + 1 < m_DataNum){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname + 1;
						ChildCallBack( m_Childs[i] , m_StartPosition );
						m_Childs[i].name = string.Format("{0:D4}",sortname + 1);
						m_Childs[i].transform.localPosition = new Vector3(First(false)  + m_Cell  , 0 );
					}
				}

			}else if(m_Movement == UIScrollView.Movement.Vertical)
			{
				if(Mathf.Abs(topt.y) <= bounds.size.y)continue;
				if( LeftOrUp ){
					sortname = ObjectName(true);
					if(sortname - 1 >= 0){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname - 1;
						ChildCallBack( m_Childs[i] , m_StartPosition );
						m_Childs[i].name = string.Format("{0:D4}",sortname - 1);
						m_Childs[i].transform.localPosition = new Vector3( 0 , First(true) + m_Cell );
					}
				}else{
					sortname = ObjectName(false);
					if(sortname + 1 < m_DataNum){
						m_lastupdateLeftOrUp = LeftOrUp;
						m_StartPosition = sortname + 1;
						ChildCallBack( m_Childs[i] , m_StartPosition );
						m_Childs[i].name = string.Format("{0:D4}",sortname + 1);
						m_Childs[i].transform.localPosition = new Vector3( 0 , First(false) - m_Cell  );
					}
				}
			}
		}
	}

	/// <summary>
	/// 生成・情報送信、オブジェクトの表示非表示
	/// </summary>
	/// <param name="obj">オブジェクト</param>
	/// <param name="StartPos">データの番号</param>
	private void ChildCallBack (GameObject obj, int StartPos ){
		// An index below DataNum is filled and shown only when SetCall is set; without SetCall the
		// child is left as it is. An index at or past DataNum is hidden.
		if(m_SetCall != null && StartPos < m_DataNum ){
			m_SetCall(obj,StartPos);
			obj.SetActive(true);
		}else if(StartPos >= m_DataNum){
			obj.SetActive(false);
		}
	}
	
	/// <summary>
	/// 一番先頭、末尾の座標を呼んで来る
	/// </summary>
	/// <returns>一番先頭、末尾</returns>
	/// <param name="First">If set to <c>true</c> first.</param>
	private float First (bool First) {
		// Returns the end coordinate along the scroll axis. Horizontal: smallest x for true,
		// largest for false. Vertical: the list is sorted by descending y, so true gives the top
		// and false the bottom.
		float ret = 0;
		List<Vector2> list = new List<Vector2>();
		for(int i = 0; i < m_Childs.Count; i++) {
			Vector2 pos = new Vector2( m_Childs[i].transform.localPosition.x ,m_Childs[i].transform.localPosition.y );
			list.Add( pos );
		}
		list.Sort((x, y) => x.x.CompareTo(y.x));

		
		if(m_Movement == UIScrollView.Movement.Horizontal) {
			//移動方法で行なっているのではなく、ObjectNameの一番小さいのは右から二番目から登場する。だからここをチェンジ
			list.Sort((x, y) => x.x.CompareTo(y.x));
			if(First){
				ret = list[0].x;
			}else{
				ret = list[m_Childs.Count - 1].x;
			}
		}else if(m_Movement == UIScrollView.Movement.Vertical)	{
			list.Sort((x, y) => y.y.CompareTo(x.y));
			
			if(First){
				ret = list[0].y;
			}else{
				ret = list[m_Childs.Count - 1].y;
			}
		}
		return ret;
	}
	
	/// <returns>オブジェクト名の情報を取得して朝のソートにかける</returns>
	/// <param name="First">If set to <c>true</c> first.</param>
	private int ObjectName(bool First) {
		// Sorts a copy of the parsed names, so the pool's order is untouched. Every name must
		// parse as an int, which SetChild's naming ensures.
		int ret = 0;
		List<int> li = new List<int>();

		for(int i = 0; i < m_Childs.Count; i++) {
			int iname = int.Parse(m_Childs[i].name);
			li.Add(iname);
			
		}
		li.Sort((x, y) => x.CompareTo(y));

		if(First) {
			ret = li[0];
		}
		else{
			ret = li[m_Childs.Count - 1];
		}
		return ret;
	}
	

	
	/// <summary>
	/// ソートされた名前を見て、１番目、最終をかえす
	/// </summary>
	/// <returns>The object sort name.</returns>
	/// <param name="First">If set to <c>true</c> first.</param>
	private int ObjectSortName (bool First)
	{
		// Sorts m_Childs itself, leaving the lowest name at index 0 and the highest last.
		// MoveMaxPer depends on this order. An empty pool returns 0.
		int ret = 0;
		if (m_Childs.Count == 0)
				return ret;
		m_Childs.Sort((x, y) => x.name.CompareTo(y.name));

		if (First) {
			ret = int.Parse (m_Childs [0].name);
		} else {
			ret = int.Parse (m_Childs [m_Childs.Count-1].name);
		}

		return ret;
	}
}
