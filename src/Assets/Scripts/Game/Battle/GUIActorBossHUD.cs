/*
 * Boss HUD driven by actor observer callbacks. On an HP change it sets the life bar to current HP
 * over max HP. On a buff change it redraws the buff icon slots from the actor's Buff element.
 * Level, SP and enable changes leave the HUD untouched.
 */
using UnityEngine;
using Game.SceneUtility;

namespace Game.Battle
{
	public class GUIActorBossHUD : ActorObserver.Entity
	{
        public UI2DSprite[] EXT_BuffSlots;
        public UIProgressBar EXT_Life;
		public Vector2 EXT_ScreenPosition = Vector2.zero;

		#region Method

		public override void OnEnabled(bool enable)
		{

        }

		public override void OnLevelChanged() { }

		public override void OnHPChanged()
		{
            Status status = Actor.GetElement<Status>();
            EXT_Life.value = status.HP / status.HPMax;
		}

		public override void OnSPChanged()
		{ }

		public override void OnBuffChanged()
		{
			// Every slot is hidden first, so slots left over from an earlier, longer buff list do
			// not stay visible.
			for (int k = 0; k < EXT_BuffSlots.Length; k++)
			{ EXT_BuffSlots[k].gameObject.SetActive(false); }

            int slotIndex = 0;
            //머리갱신
            Game.Battle.Buff buff = Actor.GetElement<Game.Battle.Buff>();
            // Buffs fill slots in Foreach order. With 3 slots and 5 buffs, the first three get
            // icons, and the return skips the other two, because it leaves only the delegate.
            buff.Foreach(delegate(BuffData data)
            {
                if (slotIndex >= EXT_BuffSlots.Length)
                { return; }
				EXT_BuffSlots[slotIndex].gameObject.SetActive(true);
                UI2DSprite stock = EXT_BuffSlots[slotIndex];
				stock.sprite2D = SpriteResource.Generate(data.Data.IconPath);
                slotIndex++;
            });
        }

		#endregion
	}
}
