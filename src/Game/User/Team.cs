using Game.Lobby;
using System;
using System.Collections.Generic;
using Share.Packet;

namespace Game.User
{
    /// <summary>
    /// 전투(PVE;PVP) 리스트가 개별 갬체로 존재함.
    /// 예를들어, 어드벤쳐 에서 스테이지 전투에 들어가기 전에 에디트 한 TeamInformation 이 아무리 많아도
    /// 전투 모듈(scene) 에서는 Team List 에 대한 정보가 5개로 고정된 Array 배열로 통합해서 관리합니다.
    /// 4인전 모드 에서는 6~10 번째의 리스너를 고려해서 게임 종류에 따른 팀 리스트의 인덱스 맵핑이 필요합니다.
    /// 만약 동시에 어드벤쳐에서의 팀 정보와 PVP팀의 정보가 존재한다면 팀 에딧 타입을 추가하고 이에 따른 뷰 매니저의
    /// 추가 API를 활용해주세요.
    /// </summary>
    public class TeamInformation
    {
        // 팀 슬롯 저장.
        public DraderexItem[] SlotInfo = new DraderexItem[6];
        private E_TeamState		m_teamState;
        private int             m_unLockRank;
        public int              LeaderSlotIndex;
        private long            batchIndex;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="unLockRank"></param>
        public TeamInformation(int unLockRank)
        {
            // The team state stays at the enum default until UpdateTeamState is called.
            m_unLockRank = unLockRank;
		}


        /// <summary>
        /// 팀의 배치(진형) 인덱스.
        /// </summary>
        public long BatchIndex
        {
            get { return batchIndex; }
            set { batchIndex = value; }
        }

        /// <summary>
        /// 팀 인덱스.
        /// 팀 저장 번호.
        /// 팀의 인덱스.
        /// 에디트 스타입 에 따른 팀의 정보.
        /// 현재 어드벤쳐모드에서 여러개의 팀을 보여줄수 있기때문.
        /// </summary>
        public int TeamIndex { get; set; }

        /// <summary>
        /// 팀 아이디.
        /// 서버는 각 팀에 ID를 부여합니다.
        /// </summary>
        public int TeamID { get; set; }
        /// <summary>
        /// 팀 잠금 상태 정보.
        /// </summary>
        public E_TeamState TeamState
        {
            get { return m_teamState; }
        }
        public DraderexItem LeaderDraderex
        {
            // Null when the leader slot is empty. A LeaderSlotIndex outside 0 to 5 throws
            // IndexOutOfRangeException.
            get { return SlotInfo[LeaderSlotIndex]; }
        }

        /// <summary>
        /// 유저의 랭크에 따른 팀 잠금 상태 갱신.
        /// </summary>
        /// <param name="userRank"></param>
        public void UpdateTeamState(int userRank)
        {
            // The team opens once the rank reaches the unlock rank: with unlock rank 10 it is open
            // at rank 10 and closed at rank 9.
            m_teamState = IsTeamUnLock(userRank) ? E_TeamState._Open : E_TeamState._Default;
        }


        /// <summary>
        /// 리더 정보 확인.
        /// slotIndex가 리더인지 체크.
        /// </summary>
        public bool IsLeader(int slotIndex)
        {
            // 빈 슬롯임.
            if (SlotInfo[slotIndex] == null)
                return false;

            // 리더 정보가 다름.
            if (LeaderSlotIndex != slotIndex)
                return false;


            return true;
        }


        /// <summary>
        /// 팀 원이 아무도 없음 : 게스트가 들어가 있는 경우는 계산 안함.
        /// </summary>
        /// <returns></returns>
        public bool AllEmptySlot()
        {
            // Only slots 0 to 4 are checked; slot 5 of SlotInfo is never looked at.
            for (int i = 0; i < 5; ++i)
            {
                // 비어있지 않은 슬롯이 존재함.
                if (SlotInfo[i] != null)
                    return false;
            }


            return true;
        }


        /// <summary>
        /// 팀 개방 여부.
        /// </summary>
        /// <param name="userRank"></param>
        /// <returns></returns>
        private bool IsTeamUnLock(int userRank)
        {
            if (m_unLockRank <= userRank)
                return true;


            return false;
        }


        public void SetGuest(DraderexItem guest) // MSG: 전투 진입 전에 유저 팀에게 게스트 정보를 넘겨 줄 때
        {
        }
        

        /// <summary>
        /// 이전 팀 정보를 변경된 팀 정보를 비교.
        /// </summary>
        /// <returns></returns>
        public bool IsDiff(Share.Packet.StoC.SetDraderex packet)
        {
            /// 배치 코드가 변경됨.
            if (BatchIndex != packet.BatchIndex)
                return true;
            /// 리더 인덱스가 변경됨.
            if (LeaderSlotIndex != packet.LeaderSlotIndex)
                return true;


            /// 슬롯 변화.
            foreach (var pair in packet.DicSlotDraderex)
            {
                // Only slots present in the packet are compared, so slots it omits count as
                // unchanged. A uid of 0 means the slot is empty.
                var slotIndex = pair.Key;
                var duid = pair.Value;

                /// 팀이 비었는데, 변경이 있다면....
                if (duid == 0)
                {
                    if (null != SlotInfo[slotIndex])
                        return true;
                }
                /// 디지몬이 없었는데, 새로 들어왔다면....
                else if (null == SlotInfo[slotIndex])
                    return true;
                /// 같지 않음.
                else if (SlotInfo[slotIndex].ID != duid)
                    return true;
                else
                    continue; // 계산 필요 없음 : 동일함.
            }


            return false;
        }
    }


    /// <summary>
    /// 팀정보 모델
    /// </summary>
    public class TeamBase : IContents
    {
        /// <summary>
        /// Every array here is sized by ETUT_Max and indexed by the use type cast to int.
        /// </summary>
        protected int[]     m_selectTeamIndex = new int[(int)eTeamUseType.ETUT_Max];
        protected int[]     m_prevSelectTeamIndex = new int[(int)eTeamUseType.ETUT_Max];        /// 장착 해제 또는 되돌리기를 위한 저장 공간.
        /// <summary>
        /// Both dictionary arrays hold null entries until OnRegist fills them, so methods that
        /// index them need OnRegist to have run first.
        /// </summary>
        protected Dictionary<int, TeamInformation>[] m_TeamData = new Dictionary<int, TeamInformation>[(int)eTeamUseType.ETUT_Max];
        /// <summary>
        /// Gets one list entry per SetDraderex call. A unit placed twice in one team records that
        /// team index twice.
        /// </summary>
        protected Dictionary<long, List<int>>[] m_draderexRegistTeamData = new Dictionary<long, List<int>>[(int)eTeamUseType.ETUT_Max];      /// 진화,강화 재료로 쓰일 수 있는 디지몬은 자신이 직접 장착한 것만 가능하다

        public TeamBase() {}
 

        /// <summary>
        /// 시점의 디지몬/팀 등록을 찾기 위한 맵.
        /// 디지몬의 UID를 관리함.
        /// 맴버 - 전체 - 어드벤처 - pvp - ..
        /// </summary>
        /// <param name="UseType"></param>
        public void ClearDraderexRegistTeam(eTeamUseType UseType)
        {
            int nIndex = (int)UseType;
            // Use types at or past ETUT_Max are ignored.
            if (nIndex >= (int)eTeamUseType.ETUT_Max)
                return;

            m_draderexRegistTeamData[nIndex].Clear();
        }

        public Dictionary<long, List<int>> GetDraderexRegistTeam(eTeamUseType UseType)
        {
            int nIndex = (int)UseType;
            if (nIndex >= (int)eTeamUseType.ETUT_Max)
                return null;

            return m_draderexRegistTeamData[nIndex];
        }

        /// <summary>
        /// 선택된 팀 인덱스가 팀 배열의 크기를 넘는지 확인.
        /// </summary>
        /// <param name="UseType"></param>
        /// <returns></returns>
        public bool IsInvalid(eTeamUseType UseType)
        {
            // True when the selected team index reaches ETAS_Max.
            int nSelectIndex = GetSelectTeamIndex(UseType);
            if (nSelectIndex >= (int)eTeamArraySize.ETAS_Max) return true; // 팀 데이터의 [2][5] 의미의 [2] 인덱스 초과 - 팀 종류 초과

            return false;
        }


        /// <summary>
        /// 이전 선택된 팀 인덱스.
        /// </summary>
        /// <param name="UseType"></param>
        /// <returns></returns>
        public int GetPrevSelectTeamIndex(eTeamUseType UseType)
        {
            int nDataIndex = (int)UseType;
            // Out-of-range use types read as team 0.
            if (nDataIndex >= (int)eTeamUseType.ETUT_Max) return 0;

            return m_prevSelectTeamIndex[nDataIndex];
        }
        

        /// <summary>
        /// eTeamUseType 에 따라 선택된 팀 데이터의 인덱스 저장.
        /// </summary>
        /// <param name="UseType"></param>
        /// <param name="SelectIndex"></param>
        public void SetSelectTeamIndex(eTeamUseType UseType, int SelectIndex)
        {
            // Selecting the same index twice makes the previous and current values equal, so a
            // later restore keeps that index.
            int nDataIndex = (int)UseType;
            if (nDataIndex >= (int)eTeamUseType.ETUT_Max) return;

            m_prevSelectTeamIndex[nDataIndex] = m_selectTeamIndex[nDataIndex];  // 되돌리기 위해서 기억.
            m_selectTeamIndex[nDataIndex] = SelectIndex;
        }

        /// <summary>
        /// 해당 type 의 선택된 팀 인덱스 리턴
        /// </summary>
        /// <param name="UseType"></param>
        /// <returns></returns>
        public int GetSelectTeamIndex(eTeamUseType UseType)
        {
            int nDataIndex = (int)UseType;
            // Out-of-range use types read as team 0, which is also a real team index.
            if (nDataIndex >= (int)eTeamUseType.ETUT_Max) return 0;

            return m_selectTeamIndex[nDataIndex];
        }

        /// <summary>
        /// 특정 디지몬이 등록 되어있는 팀 체크
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public bool IsRegistTeamDraderex(long uid)
        {
            // Searches every use type, so placement in any kind of team counts.
            for (int nDataIndex = 0; nDataIndex < (int)eTeamUseType.ETUT_Max; nDataIndex++)
            {
                if(m_draderexRegistTeamData[nDataIndex].ContainsKey(uid))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Uses the first use type that knows the uid. It returns teamindex if that use type lists
        /// it, otherwise its first listed team index. It returns -1 when no use type has the uid. A
        /// list is never empty while its key exists, because RemoveDraderex drops the key along
        /// with its last index.
        /// </summary>
        public int GetRegistTeamIndex(long uid, int teamindex)
        {
            int nDataIndex;
            for (nDataIndex = 0; nDataIndex < (int)eTeamUseType.ETUT_Max; nDataIndex++)
            {
                if (m_draderexRegistTeamData[nDataIndex].ContainsKey(uid))
                {
                    if (m_draderexRegistTeamData[nDataIndex][uid].Contains(teamindex))
                        return teamindex;
                    else
                        return m_draderexRegistTeamData[nDataIndex][uid][0];
                }
            }

            return -1;
        }

        /// <summary>
        /// 특정 디지몬이 리더로 등록되어있는지 확인
        /// </summary>
        /// <param name="type"></param>
        /// <param name="uid"></param>
        /// <returns></returns>
        public bool IsTeamLeader(eTeamUseType type, long uid)
        {
            // Checks every team of this use type, not only the selected one.
            Dictionary<int, TeamInformation> dicTeams = m_TeamData[(int)type];
            foreach(int k in dicTeams.Keys)
            {
                if (dicTeams[k].LeaderDraderex == null)
                {
                    continue;
                }
                else if(dicTeams[k].LeaderDraderex.ID == uid)
                {
                    return true;
                }
            }

            return false;
        }
        public override void OnRegist()
        {
            // Creates the containers for each use type. Calling it again discards all teams and
            // registrations.
            for (int nDataIndex = 0; nDataIndex < (int)eTeamUseType.ETUT_Max; nDataIndex++)
            {
                m_TeamData[nDataIndex] = new Dictionary<int, TeamInformation>();
                m_draderexRegistTeamData[nDataIndex] = new Dictionary<long, List<int>>();
            }
        }

        public override void OnFixedUpdate() { }

    }


    /// <summary>
    /// 팀 관리 정보.
    /// </summary>
    public class Team : TeamBase
    {
        public Team() { }


        public override void OnRegist()
        {
            base.OnRegist();
        }


        public override void OnFixedUpdate()
        {
            OnUpdate();
        }


        /// <summary>
        /// Empties the teams of every use type, but the uid registrations and selected indices stay
        /// as they were.
        /// </summary>
        public void ClearTeamAll()
        {
            for (int nDataIndex = 0; nDataIndex < m_TeamData.Length; nDataIndex++)
            {
                if (null == m_TeamData[nDataIndex]) continue;

                m_TeamData[nDataIndex].Clear();
            }
        }


        public void CreateTeamInformation(eTeamUseType UseType)
        {
            int index = 0;

            // Takes the first five rows in Foreach order. The team key comes from the table's
            // Index column, not from the row position, so a table of 7 rows yields 5 teams.
            System.Action<Table.Team> Action = data =>
            {
                if (5 <= index)
                    return;

                AddTeam(UseType, data.Index, data.UnLockRank);
                index++;
            };
            Table.Manager.Foreach(Action);
        }

        private Dictionary<int, TeamInformation> GetTeamData(eTeamUseType UseType)
        {
            int nIndex = (int)UseType;
            if (nIndex >= (int)eTeamUseType.ETUT_Max)
                return null;

            return m_TeamData[nIndex];
        }


        /// <summary>
        /// 기본적으로 생성하는 팀은 데이터 라인의 수보다 적다.
        /// 모든 팀에 대한 세팅이 필요할 경우 오브젝트 생성만 먼저처리하고
        /// 각 팀의 정보를 별도의 액션으로 처리해야합니다.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="unLockRank"></param>
        /// <returns></returns>
        public TeamInformation AddTeam(eTeamUseType UseType, int index, int unLockRank)
        {
            // The object is built before the use-type check, so an invalid type just discards it
            // and returns null.
            TeamInformation teamInfo = new TeamInformation(unLockRank);

            var teamData = GetTeamData(UseType);
            if (null == teamData)
                return null;


            // An existing team at this index is replaced, losing its slots, leader and batch; its
            // uid registrations stay.
            if (teamData.ContainsKey(index))
            {
                teamData[index] = teamInfo;
            }
            else
            {
                teamData.Add(index, teamInfo);
            }


            return teamInfo;
        }


        /// <summary>
        /// eTeamUseType 값에 따른 유저 랭스 에 따른 팀 슬롯 잠금 상태 갱신.
        /// </summary>
        /// <param name="UseType"></param>
        /// <param name="userRank"></param>
        public void UpdateTeamState(eTeamUseType UseType, int userRank)
        {
            var allTeam = GetTeamData(UseType);
            if (null == allTeam)
                return;


            for (int i = 0; i < allTeam.Count; ++i)
            {
                var team = allTeam[i];
                team.UpdateTeamState(userRank);
            }
        }

        /// <summary>
        /// 현재 팀 리스트에 등록되어있는 놈들
        /// 우주적레어 빙궹궹 을 화면에 뿌릴때 유용함...
        /// </summary>
        /// <param name="UseType"></param>
        /// <returns></returns>
        public Dictionary<long, DraderexItem> GetReadyDraderexList(eTeamUseType UseType)
        {
            // An invalid use type gives an empty dictionary, not null.
            Dictionary<long, DraderexItem> oDraderex = new Dictionary<long, DraderexItem>();

            var allTeam = GetTeamData(UseType);
            if (null == allTeam)
                return oDraderex;


            // 5슬롯 짜리가 5개 있다음...
            // 팀원이 있는 팀을 하나 몽창 복사해 오자...
            for (int nTeamIndex = 0; nTeamIndex < (int)eTeamArraySize.ETAS_Max; ++nTeamIndex)
            {
                if (false == allTeam.ContainsKey(nTeamIndex)) continue;

                for (int nSlotIndex = 0; nSlotIndex < 5; ++nSlotIndex)
                {
                    if (null == allTeam[nTeamIndex].SlotInfo[nSlotIndex]) continue; // 자리가 비였다...
                    if (oDraderex.ContainsKey(allTeam[nTeamIndex].SlotInfo[nSlotIndex].ID)) continue; // 이미 추가해 뒀는지 체크

                    oDraderex.Add(allTeam[nTeamIndex].SlotInfo[nSlotIndex].ID, allTeam[nTeamIndex].SlotInfo[nSlotIndex]);
                }
            }

            return oDraderex;
        }
        public bool IsExistDraderexByUID(eTeamUseType UseType, int teamIndex, long uid)
        {
            var allTeam = GetTeamData(UseType);
            if (null == allTeam)
                return false;

            if (false == allTeam.ContainsKey(teamIndex))
                return false;

            for(int slotIndex = 0 ; slotIndex < 5 ; slotIndex++)
            {
                if (allTeam[teamIndex].SlotInfo[slotIndex] == null)
                    continue;

                if (uid != allTeam[teamIndex].SlotInfo[slotIndex].ID)
                    continue;

                return true;
            }

            return false;
        }

        public bool IsExistDraderexByUID(long uid)
        {
            // Tries every use type for each team index below ETAS_Max.
            for(int teamIndex = 0 ; teamIndex < (int)eTeamArraySize.ETAS_Max ; teamIndex++)
            {
                for(int useType = 0 ; useType < (int)eTeamUseType.ETUT_Max ; useType++)
                    if(IsExistDraderexByUID((eTeamUseType)useType, teamIndex, uid))
                        return true;
            }

            return false;
        }
        /// <summary>
        /// 팀 정보 리턴.
        /// </summary>
        /// <param name="UseType"></param>
        /// <returns></returns>
        public TeamInformation GetTeam(eTeamUseType UseType)
        {
            // Uses the currently selected team; null when no team exists at that index.
            int teamIndex = GetSelectTeamIndex(UseType);
            return GetTeam(UseType, teamIndex);
        }


        /// <summary>
        /// 해당 UID 인 디지몬의 포인트를 찾고 실패하면 null 반환.
        /// </summary>
        public DraderexItem FindDraderexByUID(long uid)
        {
            // Returns the first match, scanning use types, then teams, then slots 0 to 4.
            for (int nDataIndex = 0; nDataIndex < (int)eTeamUseType.ETUT_Max; nDataIndex++)
            {
                var teamGroup = GetTeamData((eTeamUseType)nDataIndex);
                if (null == teamGroup)
                    continue;

                // 5슬롯 짜리가 5개 있다음...
                // 팀원이 있는 팀을 하나 몽창 복사해 오자...
                for (int nTeamIndex = 0; nTeamIndex < (int)eTeamArraySize.ETAS_Max; ++nTeamIndex)
                {
                    if (false == teamGroup.ContainsKey(nTeamIndex)) continue; // 으아아악 

                    for (int nSlotIndex = 0; nSlotIndex < 5; ++nSlotIndex)
                    {
                        if (null == teamGroup[nTeamIndex].SlotInfo[nSlotIndex]) continue; // 자리가 비였다...
                        if (uid != teamGroup[nTeamIndex].SlotInfo[nSlotIndex].ID) continue; // 아니잖아?

                        return teamGroup[nTeamIndex].SlotInfo[nSlotIndex];
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// 팀 리턴.
        /// </summary>
        /// <param name="UseType"></param>
        /// <param name="teamIndex"></param>
        /// <returns></returns>
        public TeamInformation GetTeam(eTeamUseType UseType, int teamIndex)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return null;

            if (ret.ContainsKey(teamIndex))
            {
                return ret[teamIndex];
            }

            return null;
        }

        /// <summary>
        /// 리더 정보
        /// </summary>
        /// <param name="UseType"></param>
        /// <returns></returns>
        public DraderexItem GetLeader(eTeamUseType UseType)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return null;
            
            
            // Null either when the selected team is missing or when its leader slot is empty.
            int teamIndex = GetSelectTeamIndex(UseType);
            if (ret.ContainsKey(teamIndex))
            {
                return ret[teamIndex].LeaderDraderex;
            }


            return null;
        }
        public DraderexItem GetLeader(eTeamUseType UseType, int teamIndex)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return null;
            
            
            if (ret.ContainsKey(teamIndex))
            {
                return ret[teamIndex].LeaderDraderex;
            }
            return null;
        }

        public DraderexItem GetDraderex(eTeamUseType UseType, int teamIndex, int slotIndex)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return null;


            // slotIndex is not range-checked, so values outside 0 to 5 throw.
            if (ret.ContainsKey(teamIndex))
            {
                return ret[teamIndex].SlotInfo[slotIndex];
            }
            return null;
        }

        public void SetTeamID(eTeamUseType UseType, int teamNo, int teamid)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return;


            // A team number with no team is ignored.
            if (false == ret.ContainsKey(teamNo))
                return;

            ret[teamNo].TeamID = teamid;
        }
        public void SetBatch(eTeamUseType UseType, int teamNo, long BatchIndex)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return;

            if (false == ret.ContainsKey(teamNo))
                return;

            ret[teamNo].BatchIndex = BatchIndex;
        }

        /// <summary>
        /// 리더 정보 갱신.
        /// </summary>
        /// <param name="teamIndex"></param>
        /// <param name="slotIndex"></param>
        public void SetLeaderSlot(eTeamUseType UseType, int teamIndex, int slotIndex)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return;


            if (false == ret.ContainsKey(teamIndex))
                return;


            // Sets the index even when that slot is empty; LeaderDraderex then returns null.
            ret[teamIndex].LeaderSlotIndex = slotIndex;
        }
        public int GetFormationIndex(eTeamUseType UseType, int teamNo)
        {
            // 0 is returned for every missing case, so a formation type of 0 cannot be told apart
            // from a missing team or batch.
            BatchList batchList = UserManager.Instance.Get<BatchList>();

            var ret = GetTeamData(UseType);
            if (null == ret)
                return 0;
            
            if (false == ret.ContainsKey(teamNo))
                return 0;


            if (null == ret[teamNo])
                return 0;
            
            
            long batchIndex = ret[teamNo].BatchIndex;
            if (batchList.Batch.ContainsKey(batchIndex))
            {return batchList.Batch[batchIndex].FormationType; }
            else
            { return 0; }
        }

        /// <summary>
        /// 등록 중복 체크 작업을 각 생성부의 함수에서 처리할것.
        /// </summary>
        /// <param name="UseType"></param>
        /// <param name="teamIndex"></param>
        /// <param name="slotIndex"></param>
        /// <param name="draderex"></param>
        public void SetDraderex(eTeamUseType UseType, int teamIndex, int slotIndex, DraderexItem draderex)
        {
            if (null == draderex)
                return;


            var ret = GetTeamData(UseType);
            if (null == ret)
                return;

            var registTeamDatas = GetDraderexRegistTeam(UseType);
            if (null == registTeamDatas)
                return;

            // The team must exist, or this throws KeyNotFoundException. A unit already in this
            // slot keeps its registration, so call RemoveDraderex first when replacing it.
            ret[teamIndex].SlotInfo[slotIndex] = draderex;
            if (!registTeamDatas.ContainsKey(draderex.ID))
            {
                List<int> teamIndexList = new List<int>();

                registTeamDatas.Add(draderex.ID, teamIndexList);
            }

            // One entry is appended per call; RemoveDraderex removes one matching entry per call.
            registTeamDatas[draderex.ID].Add(teamIndex);
        }
        public void RemoveDraderex(eTeamUseType UseType, int teamIndex, int slotIndex)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return;

            var dicDraderexRegistTeam = GetDraderexRegistTeam(UseType);

            // The slot must hold a unit whose uid is registered, or this throws. The uid is read
            // from the slot, so the registration goes before the slot is cleared.
            long uid = ret[teamIndex].SlotInfo[slotIndex].ID;
            dicDraderexRegistTeam[uid].Remove(teamIndex);
            // The uid key is dropped with its last team index, which keeps the [0] read in
            // GetRegistTeamIndex valid.
            if (dicDraderexRegistTeam[uid].Count == 0)
                dicDraderexRegistTeam.Remove(uid);

            ret[teamIndex].SlotInfo[slotIndex] = null;

        }


        /// <summary>
        /// 슬롯 내에 팀원이 존재함.
        /// </summary>
        /// <param name="teamIndex"></param>
        /// <returns></returns>
        public bool IsAvaliable(eTeamUseType UseType, int teamIndex, int slotIndex)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return false;

            
            // Only slots 0 to 4 count; slot 5 always reports false. The team at teamIndex must
            // exist.
            if (5 <= slotIndex) // 0~4
                return false;


            return (null == ret[teamIndex].SlotInfo[slotIndex]) ? false : true;
        }


        /// <summary>
        /// 선택된 팀에 팀원이 존재합니다.
        /// </summary>
        /// <param name="UseType"></param>
        /// <returns></returns>
        public bool IsAllAvaliable(eTeamUseType UseType)
        {
            // True when the selected team has at least one member in slots 0 to 4.
            int selectIndex = GetSelectTeamIndex(UseType);
            for (int i = 0; i < 5; ++i)
            {
                if (IsAvaliable(UseType, selectIndex, i))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// 해당 팀 삭제.
        /// </summary>
        /// <param name="index"></param>
        public void Remove(eTeamUseType UseType, int index)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return;


            TeamInformation retTeam;
            // Registrations of the removed team's units stay in the uid map.
            if (false == ret.TryGetValue(index, out retTeam))
                return;


            // 컨테이너 타입에서 TeamInformation 을 삭제.
            ret.Remove(index);
        }


        /// <summary>
        /// Clears slots 0 to 4 only. Slot 5, the leader index and the uid registrations stay as
        /// they were. The team must exist.
        /// </summary>
        public void ClearTeam(eTeamUseType UseType, int teamIndex)
        {
            var ret = GetTeamData(UseType);
            if (null == ret)
                return;


            // 초기화.
            for(int i = 0; i < 5; ++i)
                ret[teamIndex].SlotInfo[i] = null;
        }

        public void ReStoreSelectTeam(eTeamUseType UseType)
        {
            // This swaps back rather than walking history. After selecting 1 and then 2, a restore
            // gives 1 and a second restore gives 2 again, because SetSelectTeamIndex saves the
            // current index as the previous one.
            int nPrevSelectIndex = GetPrevSelectTeamIndex(UseType);
            SetSelectTeamIndex(UseType, nPrevSelectIndex);
        }
    }
}
