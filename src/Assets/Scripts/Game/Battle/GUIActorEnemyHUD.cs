/*
 * Enemy HUD driven by actor observer callbacks. It shows or hides its GameObject and writes the
 * level. It picks a gauge background by the unit's property and sets the life bar to HP over max
 * HP. It also redraws the buff icons from the actor's Buff element.
 */
using UnityEngine;

namespace Game.Battle
{
	public class GUIActorEnemyHUD : ActorObserver.Entity
	{
        public UI2DSprite[] EXT_BuffSlots;
        public UIProgressBar EXT_Life;
        public UILabel EXT_Level;
        public UILabel EXT_TestLabel;
		public UISprite EXT_Background;

        /// <summary>
        /// Indexed by the integer value of the unit's UnitProperty, so that value must lie from 0
        /// to 3: 0 picks the first name and 3 the last.
        /// </summary>
        private static string[] SpriteText = { "UI_hp_gauge_none", 
													"UI_hp_gauge_vaccine", 
													"UI_hp_gauge_virus", 
													"UI_hp_gauge_normal" };


		#region Method
		/// <summary>
		/// The test label is hidden on every call, whether the HUD is being enabled or disabled.
		/// </summary>
		public override void OnEnabled(bool enable)
        {
        	gameObject.SetActive(enable);
            if (EXT_TestLabel != null)
            {
                EXT_TestLabel.gameObject.SetActive(false);
            }
        }

		public override void OnLevelChanged() 
		{
			// Level and background are each optional; a null reference skips that part without
			// affecting the other.
			if (null != EXT_Level)
			{ EXT_Level.text = Actor.UnitBase.Level.ToString(); }

			if (EXT_Background != null)
            {
                Status status = Actor.GetElement<Status>();
                EXT_Background.spriteName = SpriteText[(int)status.GetActor().UnitBase.Data.UnitProperty];
            }
		}

		public override void OnHPChanged()
		{
            Status status = Actor.GetElement<Status>();
            EXT_Life.value = status.HP / status.HPMax;
		}

		public override void OnBuffChanged()
		{
			for (int k = 0; k < EXT_BuffSlots.Length; k++)
			{ EXT_BuffSlots[k].gameObject.SetActive(false); }

            int slotIndex = 0;
            //머리갱신
            Game.Battle.Buff buff = Actor.GetElement<Game.Battle.Buff>();
            // Same slot filling as the boss HUD: icons go in Foreach order, and buffs beyond the
            // slot count are skipped.
            buff.Foreach(delegate(BuffData data)
            {
                if (slotIndex >= EXT_BuffSlots.Length)
                { return; }
				EXT_BuffSlots[slotIndex].gameObject.SetActive(true);
                UI2DSprite stock = EXT_BuffSlots[slotIndex];
				stock.sprite2D = Game.SceneUtility.SpriteResource.Generate(data.Data.IconPath);
                slotIndex++;
            });
        }

		#endregion
	}
}
