/*
 * Plays full-screen fades on one UI widget. Each method queues a sprite effect on that widget with
 * the directing manager through AddSingle, passing on the caller's completion action. FadeIn,
 * FadeOut and BlackScreen differ only in the effect type queued, and BlackScreen also passes 1f to
 * its effect.
 */
using Game.Directing;
using Game.GUI;
using TORROVEL;
using System;
using UnityEngine;

namespace Game.Battle
{
	public class GUIBlackScreen : GameGUIIElement
	{
		public UIWidget EXT_Sprite;

		public GUIBlackScreen()
		{
		}

		public void FadeIn(Action action)
		{
			IManager<Game.Directing.Manager>.Instance.AddSingle<SpriteFadeIn>(new SpriteFadeIn(this.EXT_Sprite), action);
		}

		public void FadeOut(Action action)
		{
			IManager<Game.Directing.Manager>.Instance.AddSingle<SpriteFadeOut>(new SpriteFadeOut(this.EXT_Sprite), action);
		}

		public void BlackScreen(Action action)
		{
			IManager<Game.Directing.Manager>.Instance.AddSingle<SpriteBlackscreen>(new SpriteBlackscreen(this.EXT_Sprite, 1f), action);
		}

        public override void OnBegin()
        {
            
        }

        public override void OnEnd()
        {
            
        }

        public override void OnUpdate()
        {
            
        }
    }
}
