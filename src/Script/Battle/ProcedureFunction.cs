/*
 * Static helpers used by action procedures. DamageMotion and DamageMotionCritical show the given
 * values through the GUIDamageNumbers element at the target's view center. They differ only in the
 * final flag, false or true. When a next animation name is given, it plays on the target's
 * AnimationControl, and on completion an AniNext sends it to "idle". PlayHitSound loads the
 * action's HitSound clip and plays it.
 */
using Game.Battle;
using Game.Sound;
using Game.Table;
using UnityEngine;

namespace Game.Battle
{
	public class ProcedureFunction
	{
		public static void DamageMotion(Actor target, int[] value, E_DamageType damageType, string nextAnimation = "")
		{
			GUIDamageNumbers damageNumbers = IManager<GUIManager>.Instance.GetGUIElement<GUIDamageNumbers>();
			damageNumbers.Show(target, value, target.View.GetCenterPosition(), damageType, false);
			// The default empty name leaves the target's current animation untouched.
			if (!string.IsNullOrEmpty(nextAnimation))
			{
				AnimationControl element = target.GetElement<AnimationControl>();
				// The completion callback returns the target to "idle" after the one-off
				// animation.
				element.Play(nextAnimation, new System.Action(new AniNext(element, "idle").Next));
			}
		}

		public static void DamageMotionCritical(Actor target, int[] value, E_DamageType damageType, string nextAnimation = "")
		{
			GUIDamageNumbers damageNumbers = IManager<GUIManager>.Instance.GetGUIElement<GUIDamageNumbers>();
			damageNumbers.Show(target, value, target.View.GetCenterPosition(), damageType, true);
			if (!string.IsNullOrEmpty(nextAnimation))
			{
				AnimationControl element = target.GetElement<AnimationControl>();
				element.Play(nextAnimation, new System.Action(new AniNext(element, "idle").Next));
			}
		}

		public static void PlayHitSound(Game.Table.Action actionData)
		{
			AudioClip audioClip = IManager<AssetManager>.Instance.Load<AudioClip>(actionData.HitSound);
			// A clip that fails to load is skipped silently instead of passing null to the sound
			// manager.
			if (null == audioClip)
			{
				return;
			}
			IManager<Game.Sound.Manager>.Instance.PlaySound(audioClip);
		}
	}
}
