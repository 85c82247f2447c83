/*
 * Account snapshot types. UserInfo bundles a user record, inventory, extra and daily-stage data,
 * PvP and infinity-tower state, and lists of artifacts, Draderex, teams, items, batches and tower
 * HP entries. UserInfo.Equals compares the single parts through their own Equals and matches list
 * elements by key rather than position. UserInfoUser and UserInfoEmblem provide field-wise Equals
 * for their own data. Every GetHashCode here falls back to object's reference-based hash, and
 * every UserInfo member starts null, so all must be assigned before Equals is called.
 */
using System;
using System.Collections.Generic;

namespace Share.Packet
{
    //! 계정 정보
    public class UserInfo
    {
        /// <summary>
        /// Sets all twelve members to null, which is also their default; nothing is created here,
        /// so a new instance cannot be compared until each part is assigned.
        /// </summary>
        public UserInfo()
        {
            user = null;
            inven = null;
            etc = null;
            dayStageClear = null;
            ArtifactList = null;
            DraderexList = null;
            TeamList = null;
            itemList = null;
            BatchList = null;
            pvpInfo = null;
            infinityTower = null;
            InfinityTowerDraderexHpList = null;
        }

        //! 유저 기본 정보
        public UserInfoUser user
        {
            get;
            set;
        }

        //! 보유 인벤 정보
        public UserInfoInven inven
        {
            get;
            set;
        }

        public UserInfoEtc etc
        {
            get;
            set;
        }

        public UserInfoDayStageClear dayStageClear
        {
            get;
            set;
        }

        //! 보유 아티펙트 씨앗
        public List<ArtifactInfo> ArtifactList
        {
            get;
            set;
        }

        //! 보유 디지몬 씨앗
        public List<Draderex> DraderexList
        {
            get;
            set;
        }

        //! 팀 리스트
        public List<TeamInfo> TeamList
        {
            get;
            set;
        }


        //! 보유 아이템 목록
        public List<Item> itemList
        {
            get;
            set;
        }

        //! 부대 리스크
        public List<BatchInfo> BatchList
        {
            get;
            set;
        }

        
        //! PVP 정보
        public UserInfoPvpInfo pvpInfo
        {
            get;
            set;
        }

        //! 인피니티 정보
        public InfinityTowerInfo infinityTower
        {
            get;
            set;
        }

        //! 인피니티 디지몬 HP 정보
        public List<InfinityTowerDraderexHpInfo> InfinityTowerDraderexHpList
        {
            get;
            set;
        }


        /// <summary>
        /// Compares two snapshots part by part and returns false at the first difference. obj must
        /// be a UserInfo, since the cast throws InvalidCastException for any other type. A null
        /// obj, a null member on this side, or a null list on either side throws
        /// NullReferenceException.
        /// </summary>
        public override bool Equals(object obj)
        {

            UserInfo userInfo = (UserInfo)obj;

            // Checks the single objects through their own Equals and the six lists by count only;
            // only if all of these agree does it run the per-element searches below.
            bool retFlag = (this.user.Equals(userInfo.user) && this.inven.Equals(userInfo.inven) &&
                this.etc.Equals(userInfo.etc) && this.dayStageClear.Equals(userInfo.dayStageClear) &&
                this.ArtifactList.Count == userInfo.ArtifactList.Count && this.DraderexList.Count == userInfo.DraderexList.Count &&
                this.TeamList.Count == userInfo.TeamList.Count && this.itemList.Count == userInfo.itemList.Count && 
                this.BatchList.Count == userInfo.BatchList.Count && this.pvpInfo.Equals(userInfo.pvpInfo) &&
                this.infinityTower.Equals(userInfo.infinityTower) && this.InfinityTowerDraderexHpList.Count == userInfo.InfinityTowerDraderexHpList.Count);

            if (retFlag == false)
                return false;

            // Lists are compared by key, not by position: each element here is looked up in the
            // other list with List.Find on its key, so artifacts [1, 2] match [2, 1]. Find returns
            // null when no element has that key, and that null is passed to the element's Equals.
            int count = this.ArtifactList.Count;
            foreach (var item in this.ArtifactList)
            {
                ArtifactInfo u_artifact = item;
                ArtifactInfo t_artifact = userInfo.ArtifactList.Find(a => a.ArtifactIdx == u_artifact.ArtifactIdx);
                if (u_artifact.Equals(t_artifact) == false)
                    return false;
                --count;
            }
            if (count != 0)
                return false;


            // The same lookup-and-compare pass repeats for each list with its own key: DraderexID
            // for Draderex, TeamID for teams, ItemID for items, BatchIndex for batches, and
            // DraderexID again for tower HP entries.
            int count2 = this.DraderexList.Count;
            foreach (var item2 in this.DraderexList)
            {
                Draderex u_draderex = item2;
                Draderex t_draderex = userInfo.DraderexList.Find(d => d.DraderexID == u_draderex.DraderexID);
                if (u_draderex.Equals(t_draderex) == false)
                    return false;
                --count2;
            }
            if (count2 != 0)
                return false;

            int count3 = this.TeamList.Count;
            foreach (var item3 in this.TeamList)
            {
                TeamInfo u_team = item3;
                TeamInfo t_team = userInfo.TeamList.Find(t => t.TeamID == u_team.TeamID);
                if (u_team.Equals(t_team) == false)
                    return false;
                --count3;
            }
            if (count3 != 0)
                return false;


            int count4 = this.itemList.Count;
            foreach (var item4 in this.itemList)
            {
                Item u_item = item4;
                Item t_item = userInfo.itemList.Find(i => i.ItemID == u_item.ItemID);
                if (u_item.Equals(t_item) == false)
                    return false;
                --count4;
            }
            if (count4 != 0)
                return false;

            int count5 = this.BatchList.Count;
            foreach (var item5 in this.BatchList)
            {
                BatchInfo u_batch = item5;
                BatchInfo t_batch = userInfo.BatchList.Find(b => b.BatchIndex == u_batch.BatchIndex);
                if (u_batch.Equals(t_batch) == false)
                    return false;
                --count5;
            }
            if (count5 != 0)
                return false;

            int count6 = this.InfinityTowerDraderexHpList.Count;
            foreach (var item6 in this.InfinityTowerDraderexHpList)
            {
                InfinityTowerDraderexHpInfo u_hpInfo = item6;
                InfinityTowerDraderexHpInfo t_hpInfo = userInfo.InfinityTowerDraderexHpList.Find(h => h.DraderexID == u_hpInfo.DraderexID);
                if (u_hpInfo.Equals(t_hpInfo) == false)
                    return false;
                --count6;
            }
            if (count6 != 0)
                return false;

            // Reached only when every single part matches and every element of each list here
            // found an equal element under the same key in the other.
            return true;
        }

        /// <summary>
        /// Uses object's reference-based hash rather than one built from the fields Equals
        /// compares, so hash-keyed collections tell instances apart by reference.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }

    //! 유저 정보
    public class UserInfoUser
    {
        /// <summary>
        /// NickName starts as an empty string, which matters because Equals calls NickName.Equals
        /// on this side.
        /// </summary>
        public UserInfoUser()
        {
            AccountID = 0;
            NickName = string.Empty;
            Rank = 0;
            Exp = 0;
            UseTeamIndex = 0;
            HelperID = 0;
            ReductionPoint = 0;
            FriendPoint = 0;
            BattlePoint = 0;
            Honor = 0;
            StageStaminaCount = 0;
            StageStaminaUpdateTime = default(DateTime);
            PvPStaminaCount = 0;
            PvPStaminaUpdateTime = default(DateTime);
        }

        //! AccountID
        public int AccountID
        {
            get;
            set;
        }

        //! NickName
        public string NickName
        {
            get;
            set;
        }

        //! Rank
        public int Rank
        {
            get;
            set;
        }

        //! Exp
        public int Exp
        {
            get;
            set;
        }

        //! 팀 인덱스 
        public int UseTeamIndex
        {
            get;
            set;
        }

        //! 배틀시 대신 싸워주는 헬퍼 디지몬
        public int HelperID
        {
            get;
            set;
        }

        //! 리덕션 포인트
        public int ReductionPoint
        {
            get;
            set;
        }

        //! 친구포인트
        public int FriendPoint
        {
            get;
            set;
        }

        //! 배틀포인트
        public int BattlePoint
        {
            get;
            set;
        }

        //! 명예
        public int Honor
        {
            get;
            set;
        }

        //! 스테미너
        public int StageStaminaCount
        {
            get;
            set;
        }

        //! 스테미너 갱신 시간
        public DateTime StageStaminaUpdateTime
        {
            get;
            set;
        }

        //! PVP 스태미너
        public int PvPStaminaCount
        {
            get;
            set;
        }

        //! 스테미너 갱신 시간
        public DateTime PvPStaminaUpdateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Compares twelve identity, progress and stamina fields; the two stamina update times are
        /// left out, so records differing only there are equal. The cast throws
        /// InvalidCastException for other types, and a null obj throws when its fields are read.
        /// </summary>
        public override bool Equals(object obj)
        {

            UserInfoUser userInfoUser = (UserInfoUser)obj;
            // NickName is compared with string.Equals, which is ordinal and case-sensitive, so
            // "abc" and "ABC" differ.
            return this.AccountID == userInfoUser.AccountID &&
                this.NickName.Equals(userInfoUser.NickName) &&
                this.Rank == userInfoUser.Rank &&
                this.Exp == userInfoUser.Exp &&
                this.UseTeamIndex == userInfoUser.UseTeamIndex &&
                this.HelperID == userInfoUser.HelperID &&
                this.ReductionPoint == userInfoUser.ReductionPoint &&
                this.FriendPoint == userInfoUser.FriendPoint &&
                this.BattlePoint == userInfoUser.BattlePoint &&
                this.Honor == userInfoUser.Honor &&
                this.StageStaminaCount == userInfoUser.StageStaminaCount &&
                this.PvPStaminaCount == userInfoUser.PvPStaminaCount;
        }

        /// <summary>
        /// The same reference-based hash as UserInfo.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }


    /// <summary>
    /// One emblem entry as an index with a count, the element type of both StoC emblem lists.
    /// </summary>
    public class UserInfoEmblem
    {
        public UserInfoEmblem()
        {
            Index = 0;
            Count = 0;
        }

        /// <summary>
        /// The parameters shadow the properties, so the this. prefix is what sends each value to
        /// the property instead of back to the parameter.
        /// </summary>
        public UserInfoEmblem(int Index, int Count)
        {
            this.Index = Index;
            this.Count = Count;
        }


        //! 엠블럼 인덱스
        public int Index
        {
            get;
            set;
        }

        //! 카운트
        public int Count
        {
            get;
            set;
        }

        /// <summary>
        /// Equal when both Index and Count match, e.g. (3, 2) equals (3, 2) but not (3, 1); obj
        /// must be a non-null UserInfoEmblem, or the cast or field read throws.
        /// </summary>
        public override bool Equals(object obj)
        {
            UserInfoEmblem userInfoEmblem = (UserInfoEmblem)obj;
            return this.Index == userInfoEmblem.Index && this.Count == userInfoEmblem.Count;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

}
