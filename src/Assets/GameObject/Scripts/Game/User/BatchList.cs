/*
 * Keeps formation entries in a dictionary keyed by index. Add inserts a new entry or overwrites
 * the type and level of an existing one, UpgradeLevel changes only the level, and
 * GetFormationByType scans for an entry of a given type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.User
{
    public class BatchList : IContents
    {
        private Dictionary<long, BatchInfo> m_batchList = new Dictionary<long, BatchInfo>();

        public BatchList()
        {
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so changes callers make go straight into
        /// this list.
        /// </summary>
        public Dictionary<long, BatchInfo> Batch
        {
            get
            {
                return m_batchList;
            }
        }        

        public void Add( long index, int type, int level )
        {
            if ( m_batchList.ContainsKey( index ) == true )
            {
                // If an existing entry's stored BatchIndex is neither zero nor the key, the code
                // only logs it and then overwrites it with the key.
                if (m_batchList[index].BatchIndex != 0 && m_batchList[index].BatchIndex != index)
                    Debug.Log($"Diff BatchIndex Old = {m_batchList[index].BatchIndex} Cur = {index}");

                // Update
				m_batchList[index].BatchIndex = index;
                m_batchList[index].FormationType = type;
                m_batchList[index].FormationLevel = level;
            }
            else
            {
                // Add
                m_batchList.Add( index, new BatchInfo( index, type, level ) );
            }
        }

        public void UpgradeLevel( long index, int level )
        {
            // Unknown indices are ignored, so an upgrade never creates an entry.
            if ( true == m_batchList.ContainsKey( index ) )
            {
                m_batchList[ index ].FormationLevel = level;
            }
        }

        public BatchInfo GetFormationByType( int type )
        {
            // Dictionary enumeration order is not defined, so when several entries share a type
            // any one of them may come back; null means no entry has that type.
            foreach ( var batch in m_batchList )
            {
                if ( batch.Value.FormationType == type )
                {
                    return batch.Value;
                }
            }

            return null;
        }        

        public override void OnRegist()
        {

        }

        public override void OnFixedUpdate()
        {

        }
    }
}
