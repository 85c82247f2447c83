/*
 * Static helpers that spawn battle effects through the effect Manager, flipped when the actor
 * faces right. HitEffect registers a TextEvent in the shared TextEventHandler before playing and
 * hands the manager two callbacks. One is the TextEvent's key trigger, which records the playing
 * effect's Identity and fires the hit callback on each "h" key. The other is the handler's
 * EndAnimation, which matches the finished object back to its TextEvent by that Identity, runs the
 * end callback and unregisters it. Play variants only spawn the effect, with an optional
 * completion callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Game.Battle
{
    using Effect;
    using Table;

    public class GameEffect
    {
        public const string DEATH_PARTICLE_NAME         = "Death";
        public const string COMMON_PATH                 = "Data/Adventure_Effect/Common/common-eff.asset";
        public const float HIT_EFFECT_RANGE_X = 20.0f;
        public const float HIT_EFFECT_RANGE_Y = 20.0f;

        /// <summary>
        /// One handler shared by every hit effect; entries stay registered until their animation
        /// ends.
        /// </summary>
        public static TextEventHandler TextEventHandler = new TextEventHandler();

        public static Vector2 GetRandomHit(Vector2 position)
        {
            // Random.Range with floats includes both ends, so each axis moves by up to 20 units
            // either way.
            float randX = Random.Range(-HIT_EFFECT_RANGE_X, HIT_EFFECT_RANGE_X);
            float randY = Random.Range(-HIT_EFFECT_RANGE_Y, HIT_EFFECT_RANGE_Y);

            position.x = position.x + randX;
            position.y = position.y + randY;

            return position;
        }

        public static Identity HitEffect(Actor actor, string path, string name, Vector3 position, System.Action hitCallback, System.Action<GameObject> endCallback = null, bool loop = false)
        {
            TextEvent textEvent = TextEventHandler.RegisterCallback(hitCallback, endCallback);

            bool flip = actor.Direction == E_Direction.RIGHT ? true : false;
            // hitCallback is handed to the manager directly as well as through the text event.
            return IManager<Game.Effect.Manager>.Instance.PlayHit(path, name, position, hitCallback, flip, loop, null, TextEventHandler.EndAnimation, textEvent.OnTextKeyTrigger);
        }

        public static Identity HitEffect(E_EffectPlayType playType, Actor actor, TargetData targetData, string path, string name, System.Action hitCallback, System.Action<GameObject> endCallback = null, bool loop = false)
        {
            // Every effect spawned by this overload is shifted by -5 on z from its target
            // position.
            Vector3 offset = new Vector3(0, 0, -5);

            // Zero or one target plays at the first target, so targets must hold at least one
            // entry.
            if(targetData.targets.Count <= 1)
            {
                return HitEffect(actor, path, name, targetData.targets.ElementAt(0) + offset, hitCallback, endCallback);
            }

            // SINGLE with several targets plays one effect at the shared movePosition.
            if(playType == E_EffectPlayType.SINGLE)
            {
                return HitEffect(actor, path, name, targetData.movePosition + offset, hitCallback, endCallback);
            }
            else
            {
                Identity identity = null;
                if(playType == E_EffectPlayType.MULTI)
                {
                    // Only this first spawn carries the hit and end callbacks and is the one
                    // returned. The loop then adds a plain effect at every target, the first
                    // included, so that target gets two effects. Play types other than SINGLE and
                    // MULTI return null.
                    identity = HitEffect(actor, path, name, targetData.targets.ElementAt(0) + offset, hitCallback, endCallback);
                    foreach(Vector3 target in targetData.targets)
                    {
                        Play(actor, target + offset, path, name, false);
                    }
                }

                return identity;
            }

        }

        public static Identity Play(string path, string name, Vector3 position, E_Direction direction, bool loop = false, System.Action<GameObject> callback = null)
        {
            bool flip = direction == E_Direction.RIGHT ? true : false;
            return IManager<Game.Effect.Manager>.Instance.Play(path, name, position, flip, loop, null, callback);
        }

        /// <summary>
        /// Plays at the actor view's current position, using the actor's facing.
        /// </summary>
        public static Identity Play(Actor actor, string path, string name, bool loop = false, System.Action<GameObject> callback = null)
        {
            return Play(path, name, actor.View.Current.Position, actor.Direction, loop, callback);
        }

        public static Identity Play(Actor actor, Vector3 position, string path, string name, bool loop = false, System.Action<GameObject> callback = null)
        {
            return Play(path, name, position, actor.Direction, loop, callback);
        }

        private static bool getEffectDirection(Actor actor)
        {
            if(actor.Direction == E_Direction.RIGHT)
            {
                return false;
            }
            return true;
        }
    }

    public class TextEvent
    {
        public System.Action<GameObject>    m_endCallback;

        Identity m_identity;

		System.Action m_callBack;

        public TextEvent(System.Action callBack, System.Action<GameObject> endCallback)
        {
            m_callBack = callBack;
            m_endCallback = endCallback;

        }

        public Identity Get
        {
            get { return m_identity; }
        }

        /// <summary>
        /// Stores the Identity on every key event, so Find can only match this entry once a key has
        /// fired; only the key named h triggers the callback.
        /// </summary>
        public void OnTextKeyTrigger(Identity identity, Spine.Event e)
        {
            m_identity = identity;

            if (e.Data.name == "h" && m_callBack != null)
                m_callBack();
        }
    }

    public class TextEventHandler
    {
        List<TextEvent>  m_handler = new List<TextEvent>();

        public TextEventHandler()
        {
        }

        public TextEvent RegisterCallback(System.Action callBack, System.Action<GameObject> endCallback)
        {
            TextEvent newEvent = new TextEvent(callBack, endCallback);
            m_handler.Add(newEvent);

            return newEvent;
        }

        /// <summary>
        /// Objects with no matching entry are ignored; a match runs the end callback, if there is
        /// one, and is removed so it cannot fire twice.
        /// </summary>
        public void EndAnimation(GameObject obj)
        {
            TextEvent textEvent = Find(obj);
            if (textEvent != null)
            {
                AnimationEvent ani = obj.GetComponent<AnimationEvent>();
                if (textEvent.m_endCallback != null)
                {
                    textEvent.m_endCallback(obj);
                }
                m_handler.Remove(textEvent);
            }
        }

        /// <summary>
        /// Linear search comparing each entry's recorded Identity with the object's AnimationEvent
        /// Identity; returns the first match or null.
        /// </summary>
        TextEvent Find(GameObject obj)
        {
            foreach(TextEvent textEvent in m_handler)
            {
                Identity identity = textEvent.Get;
                AnimationEvent ani = obj.GetComponent<AnimationEvent>();
                if (identity == ani.Identity)
                    return textEvent;
            }

            return null;
        }
    }

}
