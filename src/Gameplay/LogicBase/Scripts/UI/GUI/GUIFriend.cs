/*
 * Builds the friend screen from two kinds of data: the player's friend list, and a shared
 * "connect" list that shows invites, received invites or random recommendations. Start registers
 * one handler for each of five HTTP friend routes. Each list handler reads its received packet and
 * stops on null or a nonzero error code. It then passes a list type to SetUIUpdate, which rebuilds
 * slots from the user manager's friend data. A rebuild destroys every slot tracked in one
 * dictionary and creates one prefab instance per FriendData, keyed by FriendID. It then restarts a
 * coroutine that repositions the grid at end of frame. A search result goes into a separate panel
 * and also stores the found player's DB index and account id.
 */
namespace Game.Lobby
{
	using System;
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using Game.Network;
	using UnityEngine;
	using Game.Table;
	using Game.User;
	using Game.UI;
	using Share.Const;
	using Share.Packet.CtoS;
	using Share.Packet.StoC;
	using Share;
	using GUIFriendInfo = Game.GUI.GUIFriendInfo;
	using FriendGetList = Share.Packet.StoC.FriendGetList;
	using FriendGetInviteList = Share.Packet.StoC.FriendGetInviteList;
	using FriendGetInvitedList = Share.Packet.StoC.FriendGetInvitedList;
	using FriendSearch = Share.Packet.StoC.FriendSearch;
	using TORROVEL;
	using Game.SceneUtility;

	/// <summary>
	/// 친구 기능 부분 
	/// </summary>
	public class GUIFriend : GameGUIIElement
	{
		/// <summary>
		/// Root of the friend UI; Show activates it.
		/// </summary>
		public GameObject EXT_UIFriend;

		// 친구 관리 탭

		public GameObject EXT_SearchFriend;		// 친구 검색 부분 

		/// <summary>
		/// Read by GetInputFriendNickName and written by SetInputText and ClearSearchFriendInput.
		/// </summary>
		public UIInput EXT_SearchFriendInput;	// 친구 검색 부분

		/// <summary>
		/// ShowManageScene moves this view back to its origin and resets its drag amount.
		/// </summary>
		public UIScrollView EXT_FriendScroll;	// 스크롤 뷰    //친구 목록 SCROLL VIEW
		/// <summary>
		/// ShowSubTab moves this view back to its origin whenever the sub tab changes.
		/// </summary>
		public UIScrollView EXT_RequestScroll;	//					//  요청하기 SCROLL VIEW

		/// <summary>
		/// Always toggled opposite to EXT_FriendList by ShowManageScene and ShowConnectScene.
		/// </summary>
		public GameObject EXT_ConnectScene;	// 친구 신청 부분  //요청하기 GAME OBJ

		public GameObject EXT_FriendList;	// 내 친구 목록 부분  //친구 목록 GAME OBJ


		// 친구 목록의 그리드
		public UIGrid EXT_FriendListGrid;   //친구 목록에서 나오는 추천 그리드

		public GameObject EXT_RecommendList;
		/// <summary>
		/// Parent grid for every connect slot, whether the data comes from the connect list or the
		/// random list.
		/// </summary>
		public UIGrid EXT_recommendGrid;

		// 그리드에 들어갈 오브젝트
		public GameObject EXT_FriendGridItem;    //친구 슬롯 PREFAB
		/// <summary>
		/// Prefab instantiated by UIUpdateConnectList; EXT_FriendGridItem plays the same role for
		/// UIUpdateFriend.
		/// </summary>
		public GameObject EXT_RequestGridItem;   // 요청하기 슬롯 PREFAB

		/// <summary>
		/// Indexed in step with EXT_MainDisTabSelectIcon by SelectMainTab, so it needs at least as
		/// many elements as that array.
		/// </summary>
		public GameObject[] EXT_MainActTabSelectIcon;	// 여러개가 들어갈 친구 목록 상단의 탭 선택 표시  SELECT TABMENU
		public GameObject[] EXT_MainDisTabSelectIcon;	// 여러개가 들어갈 친구 목록 상단의 탭 선택 표시  DISELECT TABMENU

		public GameObject[] EXT_SubTabSelectIcon;	// 여러개가 들어갈 친구 목록 상단의 탭 선택 표시  SMALLTAB MENU 


		// 슬롯 정보
		public UILabel EXT_CurFriend;   //친구 명수 텍스트
		/// <summary>
		/// Filled from IntegerValue entry 33 on every friend list rebuild.
		/// </summary>
		public UILabel EXT_MaxFriend;

		// 검색정보
		public GameObject EXT_FindResult;       //검색 결과 게임 오브젝트

		public UI2DSprite EXT_FindIcon;         //검색된 사진
		public UILabel EXT_FindRank;            //검색된 유저 랭크
		public UILabel EXT_FindName;            //검색된 유저 닉네임
		public UILabel EXT_FindDraderexLevel;    //검색된 유저 디지몬 레벨
		public UILabel EXT_FindDraderexName;     //검색된 유저 디지몬 이름
		public UILabel EXT_FindLginDate;        //마지막 접속 날짜
		private int m_friendCount;
		
        //친구 정렬 관련
        public UILabel EXT_SortType;
        /// <summary>
        /// Set by SetFindInfo from the search packet's FriendDBIndex.
        /// </summary>
        public int SearchDBIndex;
        public int SearchAccountID;

        /// <summary>
        /// Passed to every slot's SetFriendInfo. OnFriendGetList ignores packets unless this is
        /// MAINTAB_MANAGE.
        /// </summary>
        public E_Main_Tab CurrentMainTab;
        /// <summary>
        /// Chooses which buttons each connect slot shows; ShowSubTab sets it by casting the tab
        /// index.
        /// </summary>
        public E_Sub_Tab CurrentSubTab;

        /// <summary>
        /// Maps FriendID to the slot object under EXT_FriendListGrid; DeleteFriendListAll destroys
        /// and clears these.
        /// </summary>
        public Dictionary<int, GameObject> m_friendList = new Dictionary<int, GameObject>();
        /// <summary>
        /// Maps FriendID to the slot object under EXT_recommendGrid; it is shared by the connect
        /// and random lists.
        /// </summary>
        public Dictionary<int, GameObject> m_ConnectList = new Dictionary<int, GameObject>();

        public UIPopupList EXT_FriendSortPopUP;

        public GUIFriend()
        {
            GUIOffSet = new Vector3(0.0f, 0.0f, 0.0f);
        }

        private void Start()
        {
            // Each route below pairs with a handler that reads its own packet back through the
            // same route string.
            this.AddPacketReceiveEvent<FriendGetList>("/Friend/GetList", OnFriendGetList);
            this.AddPacketReceiveEvent<FriendGetInviteList>("/Friend/GetInviteList", OnFriendGetInviteList);
            this.AddPacketReceiveEvent<FriendGetInvitedList>("/Friend/GetInvitedList", OnFriendGetInvitedList);
            this.AddPacketReceiveEvent<FriendGetRandomList>("/Friend/GetRandomList", OnFriendGetRandomList);
            this.AddPacketReceiveEvent<FriendSearch>("/Friend/Search", OnFriendSearch);
        }

        /// <summary>
        /// Rebuilds the friend slots unsorted, then rebuilds them again sorted if the sort label
        /// holds text. A label that matches none of the four sort texts leaves the unsorted build
        /// in place.
        /// </summary>
        private void OnFriendGetList()
        {
            var result = TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.GetReceivePakcet<FriendGetList>("/Friend/GetList");
            if (result == null)
            {
                return;
            }
            if (result.ErrorCode != E_ErrorCode.NONE)
            {
                return;
            }
			if(CurrentMainTab != E_Main_Tab.MAINTAB_MANAGE) return;
			SetUIUpdate(FriendListType.FRIEND);

			var friend = IManager<UserManager>.Instance.GetFriend();
            if (EXT_SortType != null && EXT_SortType.text != string.Empty)
            {
                // ToList copies the dictionary values, so the sort reorders only this copy and not
                // the stored FriendList.
                SortFriendList(EXT_SortType.text, friend.FriendList.Values.ToList());
            }
        }

        /// <summary>
        /// Both invite routes end in the same CONNENT rebuild; neither checks the current tab.
        /// </summary>
        private void OnFriendGetInviteList()
        {
            var result = TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.GetReceivePakcet<FriendGetInviteList>("/Friend/GetInviteList");

            if (result == null)
            {
                return;
            }

            if (result.ErrorCode != E_ErrorCode.NONE)
            {
                return;
            }

            // The button layout of the rebuilt slots follows CurrentSubTab, not which route
            // arrived.
            SetUIUpdate(FriendListType.CONNENT);
        }

        private void OnFriendGetInvitedList()
        {
            var result = TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.GetReceivePakcet<FriendGetInvitedList>("/Friend/GetInvitedList");
            if (result == null)
            {
                return;
            }
            if (result.ErrorCode != E_ErrorCode.NONE)
            {
                return;
            }
            SetUIUpdate(FriendListType.CONNENT);
        }

        private void OnFriendGetRandomList()
        {
            var result = TORROVEL.SingleMonoBehaviour<Game.Network.Http>.Instance.GetReceivePakcet<FriendGetRandomList>("/Friend/GetRandomList");
            if (result == null)
            {
                return;
            }
            if (result.ErrorCode != E_ErrorCode.NONE)
            {
                return;
            }

            SetUIUpdate(FriendListType.RANDOM);
        }

        private void OnFriendSearch()
        {
            // The handler stops without changing the panel when CheckDefaultPacket yields null.
            var result = CheckDefaultPacket<FriendSearch>("/Friend/Search");
            if (result == null)
            {
                return;
            }
            // Copies the searched player's packet fields into a FriendData so SetFindInfo can read
            // them as it reads a list entry.
            var data = FriendData.CreateData(result.SearchedPlayer.FriendID, result.SearchedPlayer.NickName, result.SearchedPlayer.FriendRank
                                           , result.SearchedPlayer.DraderexIndex, result.SearchedPlayer.DraderexLevel, result.SearchedPlayer.FriendDBIndex
                                           , result.SearchedPlayer.LoginTime, result.SearchedPlayer.IsSendPresent, result.SearchedPlayer.PvpPoint);
            SetFindInfo(data, result.SearchedPlayer.FriendDBIndex);

        }

        /// <summary>
        /// 검색된 결과 패널 보기
        /// </summary>
        /// <param name="flag"></param>
        public void SetShowSearchResult(bool flag)
        {
            EXT_FindResult.SetActive(flag);
        }

        /// <summary>
        /// 검색한 사람의 정보
        /// </summary>
        /// <param name="data"></param>
        public void SetFindInfo(FriendData data, int nDBIndex)
        {
            // Opens the result panel first, so it shows even if a later lookup fails.
            SetShowSearchResult(true);
            // If no Unit row exists for DraderexIndex, the icon, level and name below fall back to
            // fixed values: the guest face path, "0" and text 30000040.
            var unit = Manager.Get<Unit>(data.DraderexIndex);
            string strName = unit != null ? unit.FaceName : "Data/GUI/Icon/Face/guest_bar.png";
            EXT_FindIcon.sprite2D = IconResource.CreateIconSprite(strName);
            EXT_FindRank.text = data.FriendLevel.ToString();  //친구 등급 받아오기
            EXT_FindName.text = data.NickName.ToString();     //친구 이름 받아오기
            EXT_FindDraderexLevel.text = unit != null ? data.DraderexLevel.ToString() : "0";     //디지몬 레벨 받아오기
            EXT_FindDraderexName.text = GameText.GetText(unit != null ? unit.NameStringIndex : 30000040);     //디지몬 이름 받아오기

            //DB 넘버가 필요해서
            SearchDBIndex = nDBIndex;
            SearchAccountID = data.FriendID;


            //마지막 접속 날짜(DateTime)
            var duration = System.DateTime.Now.Subtract(data.Time);
            // Casting to int truncates toward zero. For example, 2 days 23 hours shows "2일전", and
            // any gap under one day in either direction shows "0일전".
            int day = (int)duration.TotalDays;

            EXT_FindLginDate.text = day.ToString() + "일전";
        }

        /// <summary>
        /// 친구 관리 화면 보기
        /// </summary>
        public void ShowManageScene() // 1
        {
            EXT_FriendList.SetActive(true);
            EXT_ConnectScene.SetActive(false);
            // Index 0 of the main tab icons is the manage tab; ShowConnectScene uses index 1.
            SelectMainTab(0);
            CurrentMainTab = E_Main_Tab.MAINTAB_MANAGE;
            // 스크롤을 무조껀 앞으로 땡겨 준다.
            // 원활한 기동작을 위해서 뿌릴때 Left 왼쪽으로 가는 현상을 해결하기위해서 
            Vector3 temp = new Vector3(-1.0f * EXT_FriendScroll.transform.localPosition.x, -1.0f * EXT_FriendScroll.transform.localPosition.y, 0.0f);
            // Moving by the negated local position returns the view to its origin; for example, a
            // view at (120, -40) moves by (-120, 40).
            EXT_FriendScroll.MoveRelative(temp);
            // Resets the drag amount to its start after the move, with no spring animation.
            EXT_FriendScroll.SetDragAmount(0.0f, 0.0f, false);
        }

        /// <summary>
        /// 친구 기능 화면 보기
        /// </summary>
        public void ShowConnectScene()  // 2
        {
            EXT_ConnectScene.SetActive(true);
            EXT_FriendList.SetActive(false);
            // The search input is shown each time the connect scene opens, and any earlier result
            // panel is hidden below.
            ShowSearchFriend();
            SelectMainTab(1);
            SetShowSearchResult(false);
            CurrentMainTab = E_Main_Tab.MAINTAB_CONNECT;
        }

        /// <summary>
        /// 서브탭 바꾸기...
        /// </summary>
        /// <param name="nIndex"></param>
        public void ShowSubTab(int nIndex)
        {
            // The old connect slots are destroyed right away. New ones appear only when a list
            // packet handler calls SetUIUpdate.
            SelectSubTab(nIndex);
            DeleteConnectListAll();

            // nIndex must follow E_Sub_Tab order. A value other than RECOMMEND, INVITE or INVITED
            // leaves slot buttons as the prefab set them.
            CurrentSubTab = (E_Sub_Tab)nIndex;

            Vector3 temp = new Vector3(-1.0f*EXT_RequestScroll.transform.localPosition.x, -1.0f * EXT_RequestScroll.transform.localPosition.y, 0.0f);
            EXT_RequestScroll.MoveRelative(temp);
        }

        /// <summary>
        /// 들어왔을때에 초기화 해주는 부분
        /// </summary>
        public override void Show()
        {
            base.Show();

            EXT_UIFriend.SetActive(true);
            
            LogicMainLobby lLogicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            // Hides the lobby's displayed unit while this screen is open; Hide shows it again.
            lLogicMainLobby.UnitHide();
        }

        /// <summary>
        /// 빠져나갈때 처리해주는 부분
        /// </summary>
        public override void Hide()
        {
            // Pops the current game logic first, then shows the lobby unit that Show had hidden.
            IManager<LogicManager>.Instance.PopGameLogic();

            LogicMainLobby lLogicMainLobby = IManager<LogicManager>.Instance.Get<LogicMainLobby>();
            lLogicMainLobby.UnitShow();
        }

        /// <summary>
        /// 토글 버튼 초기화
        /// </summary>
        /// <param name="offset"></param>
        public void InitToggle(int offset)
        {
        }

        /// <summary>
        /// 친구 목록을 가려준다.
        /// </summary>
        public void HideFriendList()
        {
            EXT_FriendList.SetActive(false);
        }

        /// <summary>
        /// 홀마크 이름의 검색이 가능하게 만든다.
        /// </summary>
        public void ShowSearchFriend()
        {
            EXT_SearchFriend.SetActive(true);
        }


        /// <summary>
        /// 홀마크 이름의 검색을 도게 한다.. 
        /// </summary>
        public void HideSearchFriend()
        {
            EXT_SearchFriend.SetActive(false);
        }

        /// <summary>
        /// 입력된 텍스트 보여주기
        /// </summary>
        /// <param name="nickname"></param>
        public void SetInputText(string nickname)
        {
            EXT_SearchFriendInput.text = nickname;
        }

        /// <summary>
        /// 입력된 텍스틀 삭제
        /// </summary>
        public void ClearSearchFriendInput()
        {
            EXT_SearchFriendInput.text = string.Empty;
        }


        /// <summary>
        /// 친구의 입력된 텍스트 정보를 가져온다.
        /// </summary>
        /// <returns></returns>
        public string GetInputFriendNickName()
        {
            return EXT_SearchFriendInput.text;
        }

        /// <summary>
        /// 메인탭 
        /// </summary>
        /// <param name="offset"></param>
        public void SelectMainTab(int offset)
        {
            // Activates the selected icon and the deselected icon of every other index. An offset
            // outside the array deselects every tab.
            for (int i = 0; i < EXT_MainDisTabSelectIcon.Length; i++)
            {
                if (offset == i)
                {
                    EXT_MainDisTabSelectIcon[i].SetActive(false);
                    EXT_MainActTabSelectIcon[i].SetActive(true);
                }
                else
                {
                    EXT_MainDisTabSelectIcon[i].SetActive(true);
                    EXT_MainActTabSelectIcon[i].SetActive(false);
                }
            }
        }

        public void SelectSubTab(int offset)
        {
            // Only the icon at offset stays active; an out-of-range offset turns all of them off.
            for (int i = 0; i < EXT_SubTabSelectIcon.Length; i++)
            {
                if (offset == i)
                {
                    EXT_SubTabSelectIcon[i].SetActive(true);
                }
                else
                {
                    EXT_SubTabSelectIcon[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// 친구 목록을 지워준다.
        /// </summary>
        public void DeleteFriendListAll()
        {
            foreach (KeyValuePair<int, GameObject> pair in m_friendList)
            {
                // Deactivates the slot first so it vanishes at once, because Unity destroys
                // objects only at the end of the current frame.
                pair.Value.SetActive(false);
                GameObject.DestroyObject(pair.Value);
            }

            // Clearing lets the next rebuild Add the same FriendIDs again without a duplicate-key
            // exception.
            m_friendList.Clear();
        }


        /// <summary>
        /// 친구 기능의 목록을 지워준다.
        /// </summary>
        public void DeleteConnectListAll()
        {
            foreach (KeyValuePair<int, GameObject> pair in m_ConnectList)
            {
                pair.Value.SetActive(false);
                GameObject.DestroyObject(pair.Value);
            }

            m_ConnectList.Clear();
        }

        /// <summary>
        /// Compares against the same localized texts 226–229 that OnBegin puts in the sort popup,
        /// so a popup choice maps back to its sort type. Any other string gives FS_NONE.
        /// </summary>
        private E_FriendSortType GetFriendSortTypeByName(string sortValue)
        {
            if (sortValue == GameText.GetText(226))
            {
                return E_FriendSortType.FS_NICK;

            }
            else if (sortValue == GameText.GetText(227))
            {
                return E_FriendSortType.FS_USERRANK;
            }
            else if (sortValue == GameText.GetText(228))
            {
                return E_FriendSortType.FS_DRADEREX_LV;
            }
            else if (sortValue == GameText.GetText(229))
            {
                return E_FriendSortType.FS_LOGINTIME;
            }

            return E_FriendSortType.FS_NONE;
        }

        /// <summary>
        /// Sorts the given list in place in ascending order and then rebuilds the slots from it.
        /// For example, FriendLevel values 3, 1, 2 become 1, 2, 3, and login time orders oldest
        /// first.
        /// </summary>
        public void SortFriendList(string sortValue, List<FriendData> friendList)
        {
            E_FriendSortType type = GetFriendSortTypeByName(sortValue);

            switch (type)
            {
                case E_FriendSortType.FS_NICK:
                    friendList.Sort((l, r) => l.NickName.CompareTo(r.NickName));
                    break;
                case E_FriendSortType.FS_USERRANK:
                    friendList.Sort((l, r) => l.FriendLevel.CompareTo(r.FriendLevel));
                    break;
                case E_FriendSortType.FS_DRADEREX_LV:
                    friendList.Sort((l, r) => l.DraderexLevel.CompareTo(r.DraderexLevel));
                    break;
                case E_FriendSortType.FS_LOGINTIME:
                    friendList.Sort((l, r) => l.Time.CompareTo(r.Time));
                    break;
                default:
                    {
                        // FS_NONE returns without rebuilding, so the current slots stay unchanged.
                        return;
                    }

            }

            UIUpdateFriend(friendList);
        }

        /// <summary>
        /// 친구의 UI를 갱신해준다.
        /// </summary>
        public void UIUpdateFriend(List<FriendData> friendList)
        {
            // A null list keeps the existing slots and counts untouched.
            if (friendList == null)
                return;

            DeleteFriendListAll();

            m_friendCount = friendList.Count;

            int i = 0;
            foreach (FriendData pair in friendList)
            {
                GameObject tempObj = GameObject.Instantiate(EXT_FriendGridItem) as GameObject;
                // The parent setter keeps world transform, so scale and position are reset next to
                // sit at the grid's local origin.
                tempObj.transform.parent = EXT_FriendListGrid.transform;
                tempObj.transform.localScale = Vector2.one;
                tempObj.transform.localPosition = Vector2.zero;

                GUIFriendInfo guiFriendInfo = tempObj.GetComponent<GUIFriendInfo>();
                guiFriendInfo.SetFriendInfo(CurrentMainTab, pair);

                // A second entry with the same FriendID would make Add throw, after its slot was
                // already instantiated.
                m_friendList.Add(pair.FriendID, tempObj);
                i++;
            }

            // Slots are activated only after all of them are created and registered.
            foreach (KeyValuePair<int, GameObject> pair in m_friendList)
            {
                pair.Value.SetActive(true);
            }



            IntegerValue tempFriend = Manager.Get<IntegerValue>(33);  // 최대 친추 가능수
            EXT_MaxFriend.text = tempFriend.Value.ToString();
            // Shows the number of slots just built, not a value from the server.
            EXT_CurFriend.text = m_friendList.Count.ToString();
            // Stopping by name cancels a reposition still waiting from an earlier rebuild, so one
            // reposition runs per frame. This needs the string form of StartCoroutine.
            base.StopCoroutine("ResetFriendListGrid");
            base.StartCoroutine("ResetFriendListGrid");
        }

        private IEnumerator ResetFriendListGrid()
        {
            // Waits for the end of the frame so the grid repositions after this frame's new
            // children exist.
            yield return new WaitForEndOfFrame();
            EXT_FriendListGrid.repositionNow = true;
            EXT_FriendListGrid.Reposition();
        }

        /// <summary>
        /// 친구 기능의 리스트를 갱신
        /// </summary>
        public void UIUpdateConnectList(List<FriendData> friendList)
        {
            if (m_ConnectList == null)
                return;

            DeleteConnectListAll();

            int i = 0;

            // Connect slots use the request prefab and the recommend grid but get the same
            // SetFriendInfo call as friend slots.
            foreach (FriendData pair in friendList)
            {
                GameObject tempObj = GameObject.Instantiate(EXT_RequestGridItem) as GameObject;
                tempObj.transform.parent = EXT_recommendGrid.transform;
                tempObj.transform.localScale = Vector2.one;
                tempObj.transform.localPosition = Vector2.zero;

                GUIFriendInfo guiFriendInfo = tempObj.GetComponent<GUIFriendInfo>();
                guiFriendInfo.SetFriendInfo(CurrentMainTab, pair);

                m_ConnectList.Add(pair.FriendID, tempObj);
                i++;
            }

            // Sets the buttons by sub tab: recommend shows invite only, invite shows cancel only,
            // and invited shows accept and reject.
            foreach (KeyValuePair<int, GameObject> pair in m_ConnectList)
            {
                pair.Value.SetActive(true);
                GUIFriendInfo guiFriendInfo = pair.Value.GetComponent<GUIFriendInfo>();
                if (CurrentSubTab == E_Sub_Tab.SUBTAB_RECOMMEND)
                {
                    guiFriendInfo.EXT_InviteBtn.SetActive(true);
                    guiFriendInfo.EXT_InviteCancelBtn.SetActive(false);
                    guiFriendInfo.EXT_OkBtn.SetActive(false);
                    guiFriendInfo.EXT_NoBtn.SetActive(false);
                }
                else if (CurrentSubTab == E_Sub_Tab.SUBTAB_INVITE)
                {
                    guiFriendInfo.EXT_InviteBtn.SetActive(false);
                    guiFriendInfo.EXT_InviteCancelBtn.SetActive(true);
                    guiFriendInfo.EXT_OkBtn.SetActive(false);
                    guiFriendInfo.EXT_NoBtn.SetActive(false);
                }
                else if (CurrentSubTab == E_Sub_Tab.SUBTAB_INVITED)
                {
                    guiFriendInfo.EXT_InviteBtn.SetActive(false);
                    guiFriendInfo.EXT_InviteCancelBtn.SetActive(false);
                    guiFriendInfo.EXT_OkBtn.SetActive(true);
                    guiFriendInfo.EXT_NoBtn.SetActive(true);
                }
            }
            // Restarts the reposition coroutine, cancelling a pending run, as the friend list
            // rebuild does.
            base.StopCoroutine("ResetRecommandGrid");
            base.StartCoroutine("ResetRecommandGrid");
        }
        private IEnumerator ResetRecommandGrid()
        {
            yield return new WaitForEndOfFrame();
            EXT_recommendGrid.repositionNow = true;
            EXT_recommendGrid.Reposition();
        }
        #region 상속된 메서드들

        public override void OnBegin()
        {
            base.gameObject.AddComponent<UIScaleDirecting>();
            // The as-cast yields null if the attached logic is not a LogicFriend, and the next
            // line would then throw.
            LogicFriend friendLogic = MyLoic as LogicFriend;
            // This rebuild runs before ShowManageScene sets CurrentMainTab, so slots built here
            // get the tab value held before this call.
            SetUIUpdate(friendLogic.CurrentFriendListType);
            ShowManageScene();
            SelectMainTab(0);
            SelectSubTab(0);
            // Unity's bool conversion skips this block when the popup is unassigned or destroyed.
            if (EXT_FriendSortPopUP)
            {
                // Item order and texts must match GetFriendSortTypeByName for a chosen label to
                // sort anything.
                EXT_FriendSortPopUP.Clear();
                EXT_FriendSortPopUP.AddItem(GameText.GetText(226));
                EXT_FriendSortPopUP.AddItem(GameText.GetText(227));
                EXT_FriendSortPopUP.AddItem(GameText.GetText(228));
                EXT_FriendSortPopUP.AddItem(GameText.GetText(229));
            }
        }

        private void SetUIUpdate(FriendListType type)
        {
            var friend = IManager<UserManager>.Instance.GetFriend();

            // CONNENT and RANDOM both fill the shared connect slots; any other type, such as
            // FRIEND, rebuilds the friend slots.
            if (type == FriendListType.CONNENT)
            {
                UIUpdateConnectList(friend.ConnectList.Values.ToList());
                return;
            }
            if (type == FriendListType.RANDOM)
            {
                UIUpdateConnectList(friend.RandomList.Values.ToList());
            }
            else
            {
                UIUpdateFriend(friend.FriendList.Values.ToList());
            }
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }
        #endregion
    }
}
