/*
 * EvolutionDraderexInfo holds an index with digicore and money amounts set by its constructor.
 * EvolutionDraderex is a MonoBehaviour that keeps such entries in a dictionary keyed by int and
 * returns them through GetData.
 */
using Game.Lobby;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.User
{
    public class EvolutionDraderexInfo
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="index"></param>
        public EvolutionDraderexInfo(int index, int digicore, int money)
        {
            Index = index;
            Digicore = digicore;
            Money = money;
        }

        public int Index { get; set; }

        public int Digicore { get; set; }

        public int Money { get; set; }
    }

    public class EvolutionDraderex : MonoBehaviour
    {
        private int m_index;
        private Dictionary<int, EvolutionDraderexInfo> m_data = new Dictionary<int, EvolutionDraderexInfo>();

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public void SetData(Game.Table.Evolution data)
        {

        }

        /// <summary>
        /// Uses the dictionary indexer, so an index not present in m_data throws
        /// KeyNotFoundException.
        /// </summary>
        public EvolutionDraderexInfo GetData(int index)
        {
            return m_data[index];
        }
    }
}
