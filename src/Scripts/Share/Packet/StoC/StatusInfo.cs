using System;
using System.Collections.Generic;

namespace Share.Packet.StoC
{
    //! 클리어 스테이지 정보
    public class ClearStageInfo
    {
        public ClearStageInfo()
        {
            StageIndex = 0;
            // Both conditions start false, so a stage in the list may still have neither condition
            // met.
            isClearCondition1 = false;
            isClearCondition2 = false;
        }
        //! 스테이지 인덱스
        public int StageIndex
        {
            get;
            set;
        }

        //! 클리어 1조건 완료 여부
        public bool isClearCondition1
        {
            get;
            set;
        }

        //! 클리어 2조건 완료 여부
        public bool isClearCondition2
        {
            get;
            set;
        }
    }

    //! 유저 배틀 정보 응답 패킷
    public class BattleStatus : IStoCPacket
    {
        public BattleStatus()
        {
            ListRaid = new List<int>();
            PlayDailyDungeon = 0;
            StaminaCount = 0;
            // default(DateTime) is DateTime.MinValue, so an unset time compares earlier than any
            // real time.
            StaminaUpdateTime = default(DateTime);
            RaidStaminaCount = 0;
            RaidStaminaUpdateTime = default(DateTime);
            PvPStaminaCount = 0;
            PvPStaminaUpdateTime = default(DateTime);
            ListStage = new List<ClearStageInfo>();
        
        }

        //! 오늘 진행한 전투 횟수
        public int PlayDailyDungeon
        {
            get;
            set;
        }

        //! 남은스태미나
        public int StaminaCount
        {
            get;
            set;
        }


        //! 스테미나 충전 시간
        public DateTime StaminaUpdateTime
        {
            get;
            set;
        }

        //! 레이드 타입 1,2,3 순서대로
        public List<int> ListRaid
        {
            get;
            set;
        }

        //! 보스 스테미나
        public int RaidStaminaCount
        {
            get;
            set;
        }

        //! 보스 스테미나 충전 시간
        public DateTime RaidStaminaUpdateTime
        {
            get;
            set;
        }

        //! PvP 스테미나
        public int PvPStaminaCount
        {
            get;
            set;
        }

        //! PvP 스테미나 충전 시간
        public DateTime PvPStaminaUpdateTime
        {
            get;
            set;
        }
        
        //! 스테이지 정보
        public List<ClearStageInfo> ListStage
        {
            get;
            set;
        }
    }
}
