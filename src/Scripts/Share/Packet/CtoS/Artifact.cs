/*
 * Request packets for artifact actions: equip, unequip, sell, combine and an info query. Each
 * pairs its payload with the route returned by its Url override. Equip and unequip carry the same
 * three fields. The combine request pads its index list to six entries.
 */
using System.Collections.Generic;

namespace Share.Packet.CtoS
{
    //! 아티펙트 장착
    public class EquipArtifact : ICtoSPacket
    {
        public EquipArtifact()
        {
            BatchID = 0;
            ArtifactSlot = 0;
            ArtifactIndex = 0;
        }

        /// <summary>
        /// Stores the three values as given with no range check, so a zero slot or index is kept as
        /// is.
        /// </summary>
        public EquipArtifact(long _BatchID, int _ArtifactSlot, long _ArtifactIndex)
        {
            BatchID = _BatchID;
            ArtifactSlot = _ArtifactSlot;
            ArtifactIndex = _ArtifactIndex;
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


        public override string Url()
        {
            return "/Artifact/ArtifactEquip";
        }
    }

    //! 아티펙트 장착 해제
    public class UnEquipArtifact : ICtoSPacket
    {
        public UnEquipArtifact()
        {
            BatchID = 0;
            ArtifactSlot = 0;
            ArtifactIndex = 0;
        }

        /// <summary>
        /// Mirrors the equip constructor; between the two classes only the route returned by Url
        /// differs.
        /// </summary>
        public UnEquipArtifact(long _BatchID, int _ArtifactSlot, long _ArtifactIndex)
        {
            BatchID = _BatchID;
            ArtifactSlot = _ArtifactSlot;
            ArtifactIndex = _ArtifactIndex;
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

        public override string Url()
        {
            return "/Artifact/ArtifactUnEquip";
        }
    }

    //! 아티펙트 판매
    public class SellArtifact : ICtoSPacket
    {
        public SellArtifact()
        {
            ArtifactIndex = 0;
        }

        public SellArtifact(long _ArtifactIndex)
        {
            ArtifactIndex = _ArtifactIndex;
        }

        //! 판매 아티펙트 고유 순번
        public long ArtifactIndex
        {
            get;
            set;
        }

        public override string Url()
        {
            return "/Artifact/ArtifactSell";
        }
    }

    //! 아티펙트 조합
    public class CombineArtifact : ICtoSPacket
    {
        /// <summary>
        /// Leaves the list empty; unlike the other constructor it does not pad to six entries.
        /// </summary>
        public CombineArtifact()
        {
            ListArtifactIndex = new List<long>();
        }

        /// <summary>
        /// Keeps the caller's list instance rather than copying it, so the padding below also
        /// changes the caller's list; a null argument throws when Count is read.
        /// </summary>
        public CombineArtifact(List<long> _ListArtifactIndex)
        {
            ListArtifactIndex = _ListArtifactIndex;
            // Appends zeros until six entries exist. For example, four indices become those four
            // plus two zeros; a list already at six or more is left untouched.
            while (6 > ListArtifactIndex.Count)
            {
                ListArtifactIndex.Add(0);
            }
        }

        //! 조합 아티펙트 인덱스들
        public List<long> ListArtifactIndex
        {
            get;
            set;
        }

        public override string Url()
        {
            return "/Artifact/ArtifactCombine";
        }
    }

    //! 아티펙트 정보
    public class InfoArtifact : ICtoSPacket
    {
        public InfoArtifact()
        {
        }

        public override string Url()
        {
            return "/User/ArtifactInfo";
        }
    }

}
