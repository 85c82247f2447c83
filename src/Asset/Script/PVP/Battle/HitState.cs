/*
 * Tracks, for each target actor, how many hits an attack should land. Reserve creates a HitCounter
 * whose total is attack count times hit count, GetCount looks it up, Remove drops it, and
 * OnRelease clears every entry. Each HitCounter is advanced through Increase and reports whether
 * its current value marks the first hit or the last.
 */
using System;
using System.Collections.Generic;
using Game.Table;
using Game.Battle;
using Debug = UnityEngine.Debug;

namespace Game.Battle
{
    public class HitState : IElement
    {
        /// <summary>
        /// Holds one counter per actor; Reserve keeps it to a single entry per key by replacing any
        /// existing entry.
        /// </summary>
        private Dictionary<Actor, HitCounter> m_countTree = new Dictionary<Actor, HitCounter>();

        public HitState()
        {
        }

        /// <summary>
        /// カウントツリー取得
        /// </summary>
        /// <returns>カウントツリー</returns>
        public Dictionary<Actor, HitCounter> GetTree()
        {
            return m_countTree;
        }

        /// <summary>
        /// カウントツリーの総数取得
        /// </summary>
        /// <returns>カウントツリーの要素数</returns>
        public int GetTreeCount()
        {
            return m_countTree.Count;
        }

        /// <summary>
        /// カウント取得
        /// </summary>
        /// <returns>カウント</returns>
        public HitCounter GetCount(Actor target)
        {
            // Returns null rather than throwing when the actor has no reservation, so callers must
            // check the result.
            if (m_countTree.ContainsKey(target))
            {
                return m_countTree[target];
            }
            return null;
        }

        /// <summary>
        /// カウント予約(ダメージカウンタに設定)
        /// </summary>
        public void Reserve(Actor actor, int attackCount, int hitCount)
        {
            // Non-positive counts are raised to 1, so the reserved total is at least 1; for
            // example, attackCount 0 with hitCount 3 gives a total of 3.
            if (attackCount <= 0)
            {
                attackCount = 1; 
            }
            if (hitCount <= 0)
            {
                hitCount = 1;
            }

            // A leftover entry for the same actor is logged as an error with its counts and then
            // removed, because Dictionary.Add throws on a duplicate key.
            if (m_countTree.ContainsKey(actor))
            {
                var data = string.Format("CountTree Err T:{0}/C:{1} Actor={2} Type ={3} AtkState ={4}", m_countTree[actor].TotalCount, m_countTree[actor].CurIncreaseCount(), actor.Name, actor.ActorType.ToString(), actor.ActorAtkState.ToString());
                Debug.LogError(data);
                m_countTree.Remove(actor);
            }
            m_countTree.Add(actor, new HitCounter(attackCount * hitCount));
        }

        /// <summary>
        /// カウントデータ削除
        /// </summary>
        /// <param name="target">アクター</param>
        public void Remove(Actor target)
        {
            m_countTree.Remove(target);
        }
        
        override public void OnCreate()
        {
        }

        override public void OnRelease()
        {
            if (m_countTree != null)
            {
                m_countTree.Clear();
            }
        }

        override public void OnUpdate()
        {
        }

        override public void OnTurnEnd()
        {
        }

        override public void OnActive()
        {
        }

        override public void OnDeactive()
        {
        }
    }

    /// <summary>
    /// 当たり回数管理クラス
    /// </summary>
    public class HitCounter
    {
        public const int MIN_COUNT = 1;//最低ヒット数

        /// <summary>
        /// 総回数
        /// </summary>
        private int m_totalCount;

        /// <summary>
        /// 上昇カウンタ
        /// </summary>
        private TORROVEL.BoolCount m_counter = new TORROVEL.BoolCount();

        public HitCounter(int totalCount)
        {
            m_totalCount = totalCount;
        }

        /// <summary>
        /// 総数
        /// </summary>
        public int TotalCount { get { return m_totalCount; } }

        /// <summary>
        /// 現在の値
        /// </summary>
        /// <returns>カウント値</returns>
        public int CurIncreaseCount()
        {
            return m_counter.Value;
        }

        /// <summary>
        /// カウント増加
        /// </summary>
        public void Increase()
        {
            m_counter.Increase();
        }

        /// <summary>
        /// 開始判定
        /// </summary>
        /// <returns>true = はじめてヒット</returns>
        public bool IsStartDamege()
        {
            // True only while the counter value equals MIN_COUNT, which is 1; every other value
            // returns false.
            return m_counter.Value == MIN_COUNT ? true : false;
        }

        /// <summary>
        /// 終了判定
        /// </summary>
        /// <returns>true = 終了</returns>
        public bool IsEndDamege()
        {
            // Uses >= so the end is reported once the counter reaches the reserved total and stays
            // true beyond it; with a total of 3, the values 3 and up return true.
            return m_counter.Value >= m_totalCount ? true : false;
        }
    }
}
