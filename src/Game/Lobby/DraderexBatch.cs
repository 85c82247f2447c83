/*
 * Fills one team-slot widget with a creature's look and state: its icon, a leader or normal
 * background, a passive-skill texture, a green or red front/rear label, a power-up count and, for
 * infinity mode, an HP bar. Both setup methods first switch off the optional indicators. They then
 * look the creature up by ID in the inventory and turn back on only what applies, returning early
 * when the item is missing or the mode is not infinity. The two methods differ only in where the
 * formation index comes from: SetDraderexInfoFormation takes it as an argument, while
 * SetDraderexInfo reads it from the user's team for the saved team of the use type.
 * SetArtifactInfo sets the artifact icon on its own.
 */
using UnityEngine;
using Game.SceneUtility;
using Share;
using Game;
using Game.User;
using TORROVEL;
using Game.Transcendence;
using Game.Table;
using Team = Game.User.Team;
namespace Game.Lobby
{
	public class DraderexBatch : MonoBehaviour 
	{
		public GameObject EXT_Bakcground = null;
		public GameObject EXT_LeaderBackground = null;
		public UI2DSprite EXT_Icon = null;
		public UI2DSprite EXT_ArtifactIcon = null;
		public UILabel EXT_Cost = null;
		public UILabel EXT_LeaderSprite = null;
		public UISlider EXT_InfinityHPBar = null;
		public GameObject EXT_InfinityBarBackground = null;
		public GameObject EXT_InfinityBarLeaderBackground = null;
		/// <summary>
		/// Overlay shown only when the infinity HP bar value is zero or below; each setup call
		/// hides it first.
		/// </summary>
		public GameObject EXT_Sharedow = null;

		public GameObject EXT_PowerUpBack = null;
		public UILabel EXT_PowerUpText = null;

		public UITexture EXT_PassiveSkill = null;
		public UILabel EXT_BuffText = null;

		/// <summary>
		/// Both are stored on every setup call before the inventory lookup, so they hold the last
		/// arguments even when the call returns early.
		/// </summary>
		public int DraderexIndex { get; set; }
		public long DraderexID { get; set; }

        /// <summary>
        /// 진형전용이다
        /// </summary>
        public void SetDraderexInfoFormation(long ID, int draderexIndex, int cost, bool isLeader, eTeamUseType UseType, string skillString, int nFormation)
        {
            // Index 0 is treated as an empty slot: the icon is cleared and the HP bar hidden. The
            // later steps still run, but the infinity branch stops at its own index check.
            if (draderexIndex == 0)
            {
                EXT_Icon.sprite2D = null;

                if (EXT_InfinityHPBar)
                    EXT_InfinityHPBar.gameObject.SetActive(false);
            }
            else
            {
                EXT_Icon.sprite2D = IconResource.CreateIconSprite(E_Type.DRADEREX, draderexIndex);
            }

            this.DraderexID = ID;
            this.DraderexIndex = draderexIndex;

            // Power-up, shadow and infinity visuals are switched off here and turned back on later
            // only if they apply, so a reused widget keeps nothing from the creature it showed
            // before.
            if (EXT_PowerUpBack)
            {
                EXT_PowerUpBack.SetActive(false);
            }

            EXT_LeaderBackground.SetActive(isLeader);

            if (EXT_Sharedow)
                EXT_Sharedow.gameObject.SetActive(false);

            if (EXT_LeaderSprite != null)
                EXT_LeaderSprite.gameObject.SetActive(isLeader);

            // The normal background is the inverse of the leader background, so only one of the
            // two is active.
            EXT_Bakcground.SetActive(isLeader == true ? false : true);


            if (EXT_InfinityBarBackground)
                EXT_InfinityBarBackground.gameObject.SetActive(false);

            if (EXT_InfinityBarLeaderBackground)
                EXT_InfinityBarLeaderBackground.gameObject.SetActive(false);

            if (EXT_InfinityHPBar)
                EXT_InfinityHPBar.gameObject.SetActive(false);

            Inventory inventory = IManager<LogicManager>.Instance.Get<Inventory>();
            Game.User.InfinityTownInfo infinityTownInfo = IManager<UserManager>.Instance.Get<Game.User.InfinityTownInfo>();

            // With no inventory entry for the ID, the skill and buff widgets are hidden and the
            // method returns, leaving the power-up and infinity visuals hidden by the reset above.
            var draderexItem = inventory.GetItem(E_Type.DRADEREX, ID);
            if (draderexItem == null)
            {
                if (EXT_PassiveSkill)
                    EXT_PassiveSkill.gameObject.SetActive(false);

                if (EXT_BuffText)
                    EXT_BuffText.gameObject.SetActive(false);

                return;
            }

            var item = draderexItem as DraderexItem;
            if (item == null)
                return;

            // The passive texture is built from the skill name only when the name is non-empty; an
            // empty name leaves the widget's active state as it was.
            if (skillString.Length > 0 && EXT_PassiveSkill)
            {
                EXT_PassiveSkill.gameObject.SetActive(true);
                EXT_PassiveSkill.mainTexture = SpriteResource.GenerateT(skillString);
            }

            if (EXT_BuffText)
            {
                EXT_BuffText.gameObject.SetActive(true);

                TeamSetting teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();

                Team team = IManager<UserManager>.Instance.GetTeam();
                int teamIndex = TeamSetting.GetSavedTeamUseData(UseType).SelectTeamIndex;

                int Formation = nFormation;

                TeamBatch batch = Manager.Get<TeamBatch>(Formation);
                TeamInformation teamInfo = teamSetting.GetTeamInfo();

                int SlotNum = 0;

                // Slots are matched by comparing each entry to the item with ==. If none matches,
                // SlotNum stays 0, so slot 0's front or rear position picks the label.
                for (int i = 0; i < teamInfo.SlotInfo.Length; ++i)
                {
                    if (teamInfo.SlotInfo[i] == item)
                    {
                        SlotNum = i;
                        break;
                    }
                }

                // FRONT gives green text and REAR gives red text, each from its own string id; any
                // other position keeps the label's previous text and color.
                if (batch.Position[SlotNum] == TeamBatch.UnitPosition.FRONT)
                {
                    EXT_BuffText.color = Color.green;
                    EXT_BuffText.text = GameText.GetText(30000036);
                }
                else if (batch.Position[SlotNum] == TeamBatch.UnitPosition.REAR)
                {
                    EXT_BuffText.color = Color.red;
                    EXT_BuffText.text = GameText.GetText(30000035);
                }
            }

            if (EXT_PowerUpText)
            {
                // PowerUp 0 gives empty text and a hidden background; PowerUp 3 gives "3" and
                // shows the background.
                EXT_PowerUpText.text = item.PowerUp == 0 ? string.Empty : string.Format("{0}", item.PowerUp);
            }

            if (EXT_PowerUpBack)
            {
                EXT_PowerUpBack.SetActive(item.PowerUp != 0);
            }

            // The HP bar is drawn only for the TS_INFINITY use type, with an assigned bar and a
            // non-empty slot.
            if (UseType != eTeamUseType.TS_INFINITY)
                return;

            if (EXT_InfinityHPBar == null)
                return;

            if (draderexIndex == 0)
                return;

            if (isLeader == true)
                EXT_InfinityBarLeaderBackground.gameObject.SetActive(true);
            else
                EXT_InfinityBarBackground.gameObject.SetActive(true);


            // The creature's accumulated damage ratio is converted into the slider value. At zero
            // or below the shadow overlay is shown, and then the bar itself is activated.
            int accRatio = infinityTownInfo.GetInfinityAccDamageRatio(ID);
            EXT_InfinityHPBar.value = InfinityTownInfo.ConvertInfinityNormalHPToRatio(accRatio);
            if (EXT_InfinityHPBar.value <= 0)
                EXT_Sharedow.gameObject.SetActive(true);


            EXT_InfinityHPBar.gameObject.SetActive(true);
        }


		/// <summary>
		/// Same steps as SetDraderexInfoFormation, except that the formation index is read from the
		/// user's team for the saved team selection of UseType.
		/// </summary>
		public void SetDraderexInfo(long ID, int draderexIndex, int cost, bool isLeader, eTeamUseType UseType, string skillString)
		{
			if (draderexIndex == 0)
            {
                EXT_Icon.sprite2D = null;

                if (EXT_InfinityHPBar)
                    EXT_InfinityHPBar.gameObject.SetActive(false);
            }
			else
			{
				EXT_Icon.sprite2D = IconResource.CreateIconSprite(E_Type.DRADEREX, draderexIndex);
			}

			this.DraderexID = ID;
			this.DraderexIndex = draderexIndex;

			if (EXT_PowerUpBack)
			{
				EXT_PowerUpBack.SetActive(false);
			}

			EXT_LeaderBackground.SetActive(isLeader);

			if (EXT_Sharedow)
				EXT_Sharedow.gameObject.SetActive (false);

			if (EXT_LeaderSprite != null)
				EXT_LeaderSprite.gameObject.SetActive(isLeader);

            EXT_Bakcground.SetActive(isLeader == true ? false : true);


			if (EXT_InfinityBarBackground)
				EXT_InfinityBarBackground.gameObject.SetActive (false);

			if (EXT_InfinityBarLeaderBackground)
				EXT_InfinityBarLeaderBackground.gameObject.SetActive (false);

			if (EXT_InfinityHPBar)
				EXT_InfinityHPBar.gameObject.SetActive (false);

			Inventory inventory = IManager<LogicManager>.Instance.Get<Inventory>();
			Game.User.InfinityTownInfo infinityTownInfo = IManager<UserManager>.Instance.Get<Game.User.InfinityTownInfo>();

			var draderexItem = inventory.GetItem(E_Type.DRADEREX, ID);
			if (draderexItem == null)
			{
				if (EXT_PassiveSkill)
					EXT_PassiveSkill.gameObject.SetActive(false);

				if (EXT_BuffText)
					EXT_BuffText.gameObject.SetActive(false);

				return;
			}

			var item = draderexItem as DraderexItem;
			if (item == null)
				return;
			
			if (skillString.Length > 0 && EXT_PassiveSkill)
			{
				EXT_PassiveSkill.gameObject.SetActive(true);
				EXT_PassiveSkill.mainTexture = SpriteResource.GenerateT(skillString);
			}

			if (EXT_BuffText)
			{
				EXT_BuffText.gameObject.SetActive(true);

				TeamSetting teamSetting = IManager<LogicManager>.Instance.Get<TeamSetting>();

				Team team = IManager<UserManager>.Instance.GetTeam();
				int teamIndex = TeamSetting.GetSavedTeamUseData(UseType).SelectTeamIndex;

				int Formation = team.GetFormationIndex(UseType, teamIndex);

				TeamBatch batch = Manager.Get<TeamBatch>(Formation);
				TeamInformation teamInfo = teamSetting.GetTeamInfo();

				int SlotNum = 0;

				for (int i = 0; i < teamInfo.SlotInfo.Length; ++i)
				{
					if (teamInfo.SlotInfo[i] == item)
					{
						SlotNum = i;
						break;
					}
				}

				if (batch.Position[SlotNum] == TeamBatch.UnitPosition.FRONT)
				{
					EXT_BuffText.color = Color.green;
					EXT_BuffText.text = GameText.GetText(30000036);
				}
				else if (batch.Position[SlotNum] == TeamBatch.UnitPosition.REAR)
				{
					EXT_BuffText.color = Color.red;
					EXT_BuffText.text = GameText.GetText(30000035);
				}
			}

			if (EXT_PowerUpText)
			{
				EXT_PowerUpText.text = item.PowerUp == 0 ? string.Empty : string.Format("{0}", item.PowerUp);
			}

			if (EXT_PowerUpBack)
			{
				EXT_PowerUpBack.SetActive(item.PowerUp != 0);
			}

			if (UseType != eTeamUseType.TS_INFINITY)
				return;
			
			if(EXT_InfinityHPBar == null)
				return;

			if (draderexIndex == 0)
				return;

			if (isLeader == true)
				EXT_InfinityBarLeaderBackground.gameObject.SetActive (true);
			else
				EXT_InfinityBarBackground.gameObject.SetActive (true);


			int accRatio = infinityTownInfo.GetInfinityAccDamageRatio(ID);
			EXT_InfinityHPBar.value = InfinityTownInfo.ConvertInfinityNormalHPToRatio(accRatio);
			if (EXT_InfinityHPBar.value <= 0)
				EXT_Sharedow.gameObject.SetActive (true);


			EXT_InfinityHPBar.gameObject.SetActive(true);
		}

		/// <summary>
		/// A null or empty name clears the artifact icon; any other name is passed to the icon
		/// loader.
		/// </summary>
		public void SetArtifactInfo(string artifactIcon)
		{
			if (string.IsNullOrEmpty(artifactIcon))
			{
				EXT_ArtifactIcon.sprite2D = null;
			}
			else
			{
				EXT_ArtifactIcon.sprite2D = IconResource.CreateIconSprite(artifactIcon);
			}
		}
	}
}
