/*
 * Server replies describing the account. UserInfo gathers currencies, rank and experience,
 * inventory capacities, tutorial and subscription state, attendance data, server time, collection
 * lists and emblems. EmblemInfo carries the emblem list alone. Both use UserInfoEmblem for their
 * entries, so the two replies share one emblem shape.
 */
using System;
using System.Collections.Generic;

namespace Share.Packet.StoC
{
    //! 유저 정보 응답 패킷
    public class UserInfo : IStoCPacket
    {
        /// <summary>
        /// Resets every member except the four DailyReward properties; those still start at their
        /// type defaults, zero and DateTime.MinValue, so the result matches listing them here.
        /// </summary>
        public UserInfo()
        {
            Carat = 0;
            Money = 0;
            InfinityPoint = 0;
            ReductionPoint = 0;
            Rank = 0;
            Exp = 0;
            // UseTeamIndex and HelperID are plain integers with no range enforced here; zero is
            // their starting value.
            UseTeamIndex = 0;
            HelperID = 0;
            FriendPoint = 0;
            Honor = 0;
            InvenDraderexSize = 0;
            InvenItemSize = 0;
            InvenArtifactSize = 0;
            CurEscallatorGrade = 0;
            TutorialStep = 0;
            // default(DateTime) is DateTime.MinValue, so an unset date compares earlier than any
            // real time.
            SubscriptionRegistDate = default(DateTime);
            SubscriptionRewardDate = default(DateTime);
            // ServerTime is reset to DateTime.MinValue rather than the current clock, so it
            // reflects only what is later assigned.
            ServerTime = default(DateTime);
            // The collection lists start empty rather than null, so callers can enumerate them
            // without a check.
            ListCollectionDraderex = new List<int>();
            ListCollectionReward = new List<int>();
            AccountType = 0;
            // The same UserInfoEmblem type that the EmblemInfo reply below holds in list_emblem.
            EmblemList = new List<UserInfoEmblem>();
            EventPoint = 0;
        }

        //! 카렛
        public int Carat
        {
            get;
            set;
        }

        //! 금액
        public int Money
        {
            get;
            set;
        }

        //! 무한 포인트
        public int InfinityPoint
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

        //! 랭크
        public int Rank
        {
            get;
            set;
        }

        //! 경험치
        public int Exp
        {
            get;
            set;
        }

        //! 팀 사용 목록 인덱스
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


        //! 우정포인트
        public int FriendPoint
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

        //! 최대 보유 디지몬 갯수
        public int InvenDraderexSize
        {
            get;
            set;
        }

        //! 최대 보유 아이템 갯수
        public int InvenItemSize
        {
            get;
            set;
        }

        //! 최대 보유 아티펙트 갯수
        public int InvenArtifactSize
        {
            get;
            set;
        }

        //! 엘리베이터 단계
        public int CurEscallatorGrade
        {
            get;
            set;
        }

        //! 튜토리얼 진행 단계
        public int TutorialStep
        {
            get;
            set;
        }

        //! 구독알림 등록 시간
        public DateTime SubscriptionRegistDate
        {
            get;
            set;
        }

        //! 구독보상 수령 시간
        public DateTime SubscriptionRewardDate
        {
            get;
            set;
        }

        //! 출석인덱스
        public int DailyRewardIndex
        {
            get;
            set;
        }

        //! 출석체크 출석일수
        public int DailyRewardCount
        {
            get;
            set;
        }

        //! 출석체크마지막날
        public DateTime DailyRewardLastTime
        {
            get;
            set;
        }

        //! 출석체크이벤트 끝나는 날짜
        public DateTime DailyRewardEndTime
        {
            get;
            set;
        }

        //! 서버시간
        public DateTime ServerTime
        {
            get;
            set;
        }

        //! 콜렉션 디지몬 리스트
        public List<int> ListCollectionDraderex
        {
            get;
            set;
        }

        //! 콜렉션 보상 리스트
        public List<int> ListCollectionReward
        {
            get;
            set;
        }

        //! 계정종류
        public int AccountType
        {
            get;
            set;
        }

        //! 엠블럼 리스트
        public List<UserInfoEmblem> EmblemList
        {
            get;
            set;
        }

        //! 이벤트 포인트
        public int EventPoint
        {
            get;
            set;
        }

    }


    //! 엠블럼 정보
    public class EmblemInfo : IStoCPacket
    {
        public EmblemInfo()
        {
            // A new instance has an empty emblem list rather than null.
            list_emblem = new List<UserInfoEmblem>();
        }

        //! 엠블럼 정보
        public List<UserInfoEmblem> list_emblem
        {
            get;
            set;
        }

    }

}
