/*
 * Walks every Wave row and looks up each of its MonsterIndex entries in the Unit table; the branch
 * for a missing unit contains no statements.
 */
using UnityEngine;
using Game;
using Share.Const;



namespace Game.Table
{
    public class TableConfirm
    {
        static System.Action<Wave> m_waveAction = null;

        public static void Action()
        {
            System.Action<Wave> checkWave = (Wave data) =>
            {

                for (int ii = 0; ii < data.MonsterIndex.Length; ++ii )
                {
                    if (Manager.Get<Unit>(data.MonsterIndex[ii]) == null)
                    {
                    }
                }
            };

            Manager.Foreach(checkWave);
        }
    }
}
