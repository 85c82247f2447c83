/*
 * Shows one tutorial dialogue line on one of two sides. Begin activates root 0 for a FRIENDLY
 * actor and root 1 for any other actor, then picks the typewriter at the actor type's integer
 * value. It wires that typewriter's end handler, stores the callback and actor type, and starts
 * typing. SkipDialogue advances the same typewriter using the stored type. When typing ends, the
 * object hides itself and runs the callback.
 */
namespace Game.Battle
{
    using Game.GUI;
    using Game.SceneUtility;
    using Game.Table;
    using Manager = Game.Table.Manager;
    using System;
    using Action = System.Action;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class GUITutorialStepDialogue : GameGUIIElement
    {
        private Action m_endProc;
        public Typewriter[] EXT_TypeWirterEffect = new Typewriter[2];
        public GameObject[] EXT_Roots = new GameObject[2];
        public UI2DSprite[] EXT_UnitFace = new UI2DSprite[2];
        /// <summary>
        /// Set by Begin and read by SkipDialogue, so SkipDialogue should only be called after
        /// Begin.
        /// </summary>
        private E_ActorType m_actorType = E_ActorType.NONE;

        public void Begin(E_ActorType actorType, int dialogueIndex, Action endProc)
        {
            base.gameObject.SetActive(true);
            if (actorType == E_ActorType.FRIENDLY)
            {
                this.EXT_Roots[0].SetActive(true);
                this.EXT_Roots[1].SetActive(false);
            }
            else
            {
                this.EXT_Roots[0].SetActive(false);
                this.EXT_Roots[1].SetActive(true);
            }

            // Indexing the two-slot arrays by the enum's integer value relies on actorType mapping
            // to slot 0 or 1, while the root above is chosen by a FRIENDLY test instead.
            Typewriter writterEffect = this.EXT_TypeWirterEffect[(int) actorType];
            writterEffect.AllEndEffectCallBack = new Action(this.EndTypeWirter);
            Game.Table.SceneDialogue dataByTableKey = Manager.Get<Game.Table.SceneDialogue>(dialogueIndex); 
            base.gameObject.transform.localPosition = Vector3.zero;
            base.gameObject.transform.localScale = Vector3.one;
            this.m_endProc = endProc;
            this.m_actorType = actorType;
            writterEffect.Play();
        }

        /// <summary>
        /// Loads the sprite through SpriteResource.Generate into the face slot indexed by the actor
        /// type's integer value.
        /// </summary>
        private void SetUnitFace(E_ActorType actorType, string texturePath)
        {
            this.EXT_UnitFace[(int) actorType].sprite2D = SpriteResource.Generate(texturePath);
        }

        public void SkipDialogue()
        {
            Typewriter writterEffect = this.EXT_TypeWirterEffect[(int) this.m_actorType];
            writterEffect.Next();
        }

        public override void OnBegin()
        {
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        /// <summary>
        /// Deactivates before calling back, so a callback that calls Begin again will reactivate
        /// the object.
        /// </summary>
        private void EndTypeWirter()
        {
            base.gameObject.SetActive(false);
            if (this.m_endProc != null)
            {
                this.m_endProc();
            }
        }
    }
}
