/*
 * Drives a team panel: a grid of unit slots ordered by honor, labels for the current team, and
 * fixed arrays of team face and reward icons. AddMercenaryUnit moves a prepared slot object under
 * the grid and fills it. Sort then lays the grid out with the honor comparison installed in Awake.
 * SelectUnit finds a slot by its unit Index and centres the grid on it.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.SceneUtility;

namespace Game.Lobby
{
	public class GUIRaidTeam : MonoBehaviour
	{
		/// <summary>
		/// These sizes only set the default arrays. AddTeamGroup and AddRewardGroup check the real
		/// Length, which an inspector-assigned array can change.
		/// </summary>
		public const int TEAMGROUP_COUNT = 4;
		public const int REWARD_COUNT = 5;

		public GameObject EXT_Unit;
		public GameObject EXT_UnitStatRoot;
		public UIGrid EXT_UnitGrid;
		public UILabel EXT_Name;
		public UILabel EXT_Attack;
		public UILabel EXT_Defense;
		public UILabel EXT_Vital;
		public UILabel EXT_Critical;
		public UILabel EXT_BatchName;
		public UIButton EXT_StartButton;
		public UISprite EXT_Select;
		public UIScrollView EXT_ScrollView;
		public UI2DSprite[] EXT_TeamGroup = new UI2DSprite[TEAMGROUP_COUNT];
		public UI2DSprite[] EXT_RewardGroup = new UI2DSprite[REWARD_COUNT];
		public UILabel EXT_CurrentTeam;

		void Awake()
		{
			// Custom sorting makes Reposition order children with OnUnitSortByHonor. This must be
			// in place before any Sort call.
			EXT_UnitGrid.sorting = UIGrid.Sorting.Custom;
			EXT_UnitGrid.onCustomSort = (l, r) => OnUnitSortByHonor(l, r);
		}

		public int FirstMercenaryIndex()
		{
			// Returns the Index of the slot that GetChild(0) yields, and 0 when that call returns
			// null.
			Transform firstChild = EXT_UnitGrid.GetChild(0);
			if(null == firstChild)
			{
				return 0;
			}

			GUIRaidUnitSlot unitSlot = firstChild.GetComponent<GUIRaidUnitSlot>();
			return unitSlot.Index;
		}

		public void AddMercenaryUnit(int mercenaryIndex, int honor, string name, E_DraderexGrade grade, string animaionPath, GameObject obj, bool isActive)
		{
			SkeletonDataAsset unitAnimation = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(animaionPath);
			// If the skeleton asset fails to load, nothing is filled and obj is not moved under
			// the grid.
			if(null == unitAnimation)
			{
				return;
			}

			GUIRaidUnitSlot unitSlot = obj.GetComponent<GUIRaidUnitSlot>();
			// Setting transform.parent keeps the object's world scale, which can change its local
			// scale, so local scale is reset to one afterwards.
			unitSlot.transform.parent = EXT_UnitGrid.transform;
			unitSlot.transform.localScale = Vector3.one;

			// Inactive units get BLACK, which SetUnit draws darkened.
			GUIRaidUnitSlot.E_AnimationColor animationColor = isActive ? GUIRaidUnitSlot.E_AnimationColor.WHITE : GUIRaidUnitSlot.E_AnimationColor.BLACK;
			unitSlot.SetUnit(mercenaryIndex, honor, name, grade, unitAnimation, animationColor);
		}

		public void SetCurrentTeam(int teamIndex, int nameStringIndex)
		{
			EXT_CurrentTeam.text = teamIndex.ToString();
			EXT_BatchName.text = GameText.GetText(nameStringIndex);
		}

		public void AddTeamGroup(int index, string facePath)
		{
			// Indexes at or past the array length are ignored.
			if(index >= EXT_TeamGroup.Length)
			{
				return;
			}

			EXT_TeamGroup[index].sprite2D = SpriteResource.Generate(facePath);
		}

		public void AllClearTeamGroup()
		{
			// Only clears each sprite reference; the sprite widgets themselves stay in place.
			foreach(UI2DSprite sprite in EXT_TeamGroup)
			{
				sprite.sprite2D = null;
			}
		}

		public void AddRewardGroup(int index, Share.E_Type itemType, int itemIndex)
		{
			// Indexes at or past the reward array length are ignored.
			if(index >= EXT_RewardGroup.Length)
			{
				return;
			}

			EXT_RewardGroup[index].sprite2D = IconResource.CreateIconSprite(itemType,itemIndex);
		}

		public void SelectUnit(int mercenayerIndex)
		{
			GUIRaidUnitSlot raidUnit = GetUnitSlot(mercenayerIndex);
			if(null == raidUnit)
			{
				return;
			}

			// The grid object must carry a UICenterOnChild for centring to work.
			UICenterOnChild ccc = EXT_UnitGrid.GetComponent<UICenterOnChild>();
			ccc.CenterOn(raidUnit.transform);
		}

		/// <summary>
		/// Searches the grid children in a line and returns the first slot whose Index matches, or
		/// null. Every child must have a GUIRaidUnitSlot component.
		/// </summary>
		GUIRaidUnitSlot GetUnitSlot(int index)
		{
			List<Transform> childs = EXT_UnitGrid.GetChildList();
			foreach(Transform child in childs)
			{
				GUIRaidUnitSlot cc = child.GetComponent<GUIRaidUnitSlot>();
				if(index == cc.Index)
				{
					return cc;
				}
			}

			return null;
		}

		/// <summary>
		/// Sorts in ascending order of honor. For example, honors 30 and 10 give CompareTo 1, so
		/// the slot with 10 comes first.
		/// </summary>
		int OnUnitSortByHonor(Transform l, Transform r)
		{
			GUIRaidUnitSlot leftSlot	 = l.GetComponent<GUIRaidUnitSlot>();
			GUIRaidUnitSlot rightSlot = r.GetComponent<GUIRaidUnitSlot>();
			return leftSlot.Honor.CompareTo(rightSlot.Honor);
		}

		void ClearUnitInformation()
		{
			EXT_Name.text = string.Empty;
			EXT_Attack.text = string.Empty;
			EXT_Defense.text = string.Empty;
			EXT_Vital.text = string.Empty;
			EXT_Critical.text = string.Empty;
		}

		public void Sort()
		{
			// Grid scale is reset to one before Reposition lays out the children.
			EXT_UnitGrid.transform.localScale = Vector3.one;
			EXT_UnitGrid.Reposition();
		}

		public void RemoveUnitList()
		{
			
		}

		public void Clear()
		{
		}
	}
}
