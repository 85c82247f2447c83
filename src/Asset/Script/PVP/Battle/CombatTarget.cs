/*
 * Picks an attack target from the actors held by a Handler and skips any actor whose state is
 * DEATH. GetTarget scans for the lowest HP, while GetRandomTarget picks uniformly among the
 * survivors. Both return null when no living actor exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Game.Battle
{
    public class CombatTarget
    {
        public CombatTarget() { }

        /// <summary>
        /// ターゲット取得
        /// </summary>
        /// <param name="handler"></param>
        /// <returns></returns>
        public Actor GetTarget(Handler handler)
        {
            Actor target = null;
            // The lambda keeps the current best in the captured target variable. Only strictly
            // lower HP replaces it, so ties keep the earlier actor; for example, HP 50, 30, 30 in
            // visit order yields the first actor with 30.
            Action<Actor> action = (actor) =>
            {
                // 死んでいる場合はスルー
                if (actor.ActorState == E_ActorState.DEATH)
                    return;

                // ターゲットが未設定
                if (target == null)
                {
                    target = actor;
                    return;
                }

                Status actorStatus = actor.GetElement<Status>();
                Status targetStatus = target.GetElement<Status>();

                // 最もHPが少ないアクターを選択する
                if (actorStatus.HP < targetStatus.HP)
                    target = actor;
            };

            // アクター走査
            handler.Foreach<Actor>(action);

            // ターゲット返却
            return target;
        }

        /// <summary>
        /// 敵ターゲット取得
        /// </summary>
        /// <param name="handler"></param>
        /// <returns></returns>
        public Actor GetRandomTarget(Handler handler)
        {
            var actorList = handler.GetCollect<Actor>();

            List<Actor> validtargets = new List<Actor>();
            foreach (Actor actor in actorList)
            {
                // 死んでいる場合はスルー
                if (actor.ActorState == E_ActorState.DEATH)
                    continue;

                // 生存しているので有効なターゲット
                validtargets.Add(actor);
            }

            // 生存ターゲットが居なかった
            if (validtargets.Count <= 0)
            {
                return null;
            }

            // ランダムにターゲットを取得
            int index = UnityEngine.Random.Range(0, validtargets.Count);
            Actor target = validtargets.ElementAt(index);

            // リスト破棄
            actorList = null;
            validtargets = null;

            return target;
        }
    }
}
