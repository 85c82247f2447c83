/*
 * Records evolved indices as dictionary keys. Set adds an index once and reports whether it was
 * new, and IsEvolution checks only whether the key is present, ignoring the stored bool.
 */
using TORROVEL;
using Share;
using Share.Packet.CtoS;
using Share.Packet.StoC;
using Game.Network;
using Game.Table;
using System.Collections.Generic;
namespace Game.User
{
    public class Evolution : IContents
    {
        public const int EvolutionCount = 3;

        public Dictionary<int, bool> m_evoList = new Dictionary<int, bool>();

        public Evolution()
        {

        }

        public override void OnRegist()
        {
        }

        public override void OnFixedUpdate()
        {
        }

        /// <summary>
        /// For example, Set(7) returns true; a second Set(7) returns false and leaves the entry
        /// unchanged.
        /// </summary>
        public bool Set(int index)
        {
            if (m_evoList.ContainsKey(index))
            {
                return false;
            }
            else
            {
                m_evoList.Add(index, true);
                return true;
            }
        }

        public bool IsEvolution(int index)
        {
            return m_evoList.ContainsKey(index);
        }
    }
}
