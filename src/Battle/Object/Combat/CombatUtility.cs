/*
 * Starts an animation on an actor through its AnimationControl, passing the end callback through
 * unchanged. It returns false when the actor or that element is missing, and otherwise returns
 * whatever Play returns.
 */
using UnityEngine;
using Game;
using Game.Battle;
using Game.Directing;
using Game.Renderer;
using Game.Effect;

namespace Game.Battle
{
    public class CombatUtility
    {
        public static bool ChangeState(Actor actor, string animationName, System.Action endProcedure)
        {
            if (actor == null)
            { return false; }

            AnimationControl animationControl = actor.GetElement<AnimationControl>();
			if(animationControl == null)
			{ return false; }

			return animationControl.Play(animationName, endProcedure);
        }
    }
}
