/*
 * Actor HUD that toggles its GameObject with the observer's enable flag. It writes the level and a
 * gauge background chosen by unit property, and sets the life bar to HP over max HP. On buff
 * changes it only deactivates the slot objects, passing over null entries, and never fills them.
 */
using UnityEngine;

namespace Game.Battle
{
	public class GUIActorHUD : ActorObserver.Entity
	{
        public UI2DSprite[] EXT_BuffSlots;
        public UIProgressBar EXT_Life;
        public UILabel EXT_Level;
		public UISprite EXT_Background;

        public UILabel EXT_TestLabel;

        /// <summary>
        /// Same order as in the enemy HUD: UnitProperty values 0 to 3 select these names by
        /// position.
        /// </summary>
        private static string[] SpriteText = { "UI_hp_gauge_none", 
													"UI_hp_gauge_vaccine", 
													"UI_hp_gauge_virus", 
													"UI_hp_gauge_normal" };

		#region Method

		public void HideSkillPoint()
		{
		}

		public void ShowSkillPoint()
		{
		}

		public override void OnEnabled(bool enable)
		{
			gameObject.SetActive(enable);
		}

		public override void OnLevelChanged() 
		{
			if (null != EXT_Level)
			{ EXT_Level.text = Actor.UnitBase.Level.ToString(); }

			if(EXT_Background != null)
			{
				Status status = Actor.GetElement<Status>();
				// The Status element is used only to reach its actor, whose UnitBase data supplies
				// the property index.
				EXT_Background.spriteName = SpriteText[(int)status.GetActor().UnitBase.Data.UnitProperty];
			}
		}

		public override void OnHPChanged()
		{
            Status status = Actor.GetElement<Status>();
            EXT_Life.value = status.HP / status.HPMax;
		}

		public override void OnSPChanged()
		{
		}

		public override void OnBuffChanged()
		{
			for (int k = 0; k < EXT_BuffSlots.Length; k++)
			{
                // Null entries in the slot array are tolerated here and simply passed over.
                if (EXT_BuffSlots[k] != null)
                {
                    EXT_BuffSlots[k].gameObject.SetActive(false);
                }
			}
        }

		#endregion
	}
}
