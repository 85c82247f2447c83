/*
 * Directing step with empty hooks whose OnUpdate reports End on its first call, so it finishes
 * immediately.
 */
using UnityEngine;

using Game.Entity;
using Game.Table;

namespace Game.Battle
{
    public class Directing_Copy : Game.Directing.IElement
    {
        public Directing_Copy()
        { }

        public override void OnCreate() { }

        public override void OnBegin() { }

        public override void OnEnd() { }

        public override Game.Directing.IElement.E_Result OnUpdate()
        {
            bool isEnd = true;
            return isEnd == true ? Game.Directing.IElement.E_Result.End : Game.Directing.IElement.E_Result.Progress;
        }
    }
}
