using System.Collections.Generic;

namespace Share.Packet.StoC
{
    //! 아티펙트 장착
    public class EquipArtifact : IStoCPacket
    {
        /// <summary>
        /// Response counterpart of the CtoS request with the same name. The fields match, and there
        /// is only a parameterless constructor.
        /// </summary>
        public EquipArtifact()
        {
            BatchID = 0;
            ArtifactSlot = 0;
            ArtifactIndex = 0;
        }

        //! 장착 부대 ID       
        public long BatchID
        {
            get;
            set;
        }

        //! 장착 부대 슬롯 순번
        public int ArtifactSlot
        {
            get;
            set;
        }

        //! 장착 아티펙트 고유 순번
        public long ArtifactIndex
        {
            get;
            set;
        }
    }

    //! 아티펙트 장착 해제
    public class UnEquipArtifact : IStoCPacket
    {
        public UnEquipArtifact()
        {
            BatchID = 0;
            ArtifactSlot = 0;
            ArtifactIndex = 0;
        }

        //! 장착 부대 ID       
        public long BatchID
        {
            get;
            set;
        }

        //! 장착 부대 슬롯 순번
        public int ArtifactSlot
        {
            get;
            set;
        }

        //! 장착 아티펙트 고유 순번
        public long ArtifactIndex
        {
            get;
            set;
        }
    }

    //! 아티펙트 판매
    public class SellArtifact : IStoCPacket
    {
        /// <summary>
        /// ArtifactIndex is long while RecvGold is int; both start at zero.
        /// </summary>
        public SellArtifact()
        {
            ArtifactIndex = 0;
            RecvGold = 0;
        }

        //! 판매 아티펙트 고유 순번
        public long ArtifactIndex
        {
            get;
            set;
        }

        //! 획득 골드
        public int RecvGold
        {
            get;
            set;
        }
    }

    //! 아티펙트 조합
    public class CombineArtifact : IStoCPacket
    {
        public CombineArtifact()
        {
            // NewArtifact starts as a new ArtifactInfo rather than null, and the removed-index
            // list starts empty.
            NewArtifact = new ArtifactInfo();
            ListRemoveArtifactIndex = new List<long>();
            RemovedGold = 0;
        }

        //! 조합으로 새로생긴 아티펙트
        public ArtifactInfo NewArtifact
        {
            get;
            set;
        }

        //! 조합 재료로 쓰인 아티펙트들
        public List<long> ListRemoveArtifactIndex
        {
            get;
            set;
        }

        //! 조합에 소비된 골드
        public int RemovedGold
        {
            get;
            set;
        }

    }

    //! 아티펙트 정보
    public class InfoArtifact : IStoCPacket
    {
        /// <summary>
        /// Starts with an empty list, never null after default construction.
        /// </summary>
        public InfoArtifact()
        {
            ArtifactList = new List<ArtifactInfo>();
        }

        //! 가지고 있는 아티펙트
        public List<ArtifactInfo> ArtifactList
        {
            get;
            set;
        }
    }

}
