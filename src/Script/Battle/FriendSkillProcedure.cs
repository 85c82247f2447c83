/*
 * Friend-skill variant of FriendProcedure. Its only override, OnGuard, passes straight to the
 * base, so every callback behaves exactly as in FriendProcedure.
 */
using Game.Battle;
using Game.Sound;
using Game.Table;
using Game.Values;
using TORROVEL;
using Log = Game.Log;

namespace Game.Battle
{
    public class FriendSkillProcedure : FriendProcedure
    {
        public FriendSkillProcedure(GameProcess process) : base(process)
        {
        }

        public override void OnGuard(Game.Table.Action actionData, Actor actor, Actor target, int[] value)
        {
            base.OnGuard(actionData, actor, target, value);
        }
    }
}
