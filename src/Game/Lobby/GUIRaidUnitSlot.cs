/*
 * Shows one unit as a looping idle Spine animation with its name, honor and grade star. It also
 * stores the unit index and honor that GUIRaidTeam reads for lookup and sorting. SetUnit swaps in
 * the skeleton data, applies skin, tint and scale, and then fills the labels.
 */
using System;
using UnityEngine;
using Game.SceneUtility;

namespace Game.Lobby
{
	public class GUIRaidUnitSlot : MonoBehaviour
	{
		public enum E_AnimationColor
		{
			WHITE = 0,
			BLACK = 1,
		}

		/// <summary>
		/// Grade sprite names are this prefix followed by the grade's integer value. For example,
		/// grade value 3 gives star_03.
		/// </summary>
		const string SPRITE_GRADE_NAME = "star_0";


		public SkeletonAnimation EXT_Animation;
		public GameObject EXT_UnitInfoRoot;
		public GameObject EXT_SlotRoot;
		public UILabel EXT_UnitName;
		public UILabel EXT_Honor;
		public UISprite EXT_Grade;

		int m_index;
		int m_honor;

		public int Index
		{
			get{ return m_index;}
			set{m_index = value;}
		}

		public int Honor
		{
			get{ return m_honor;}
			set{ m_honor = value;}
		}

		void Start()
		{
			// Moves the animation object onto the layer named Screen if it is not already there.
			int screenLayer = LayerMask.NameToLayer("Screen");
			if(EXT_Animation.gameObject.layer != screenLayer)
			{
				EXT_Animation.gameObject.layer = screenLayer;
			}
		}

		void Update()
		{
		}

		public void SetUnit(int index, int honor, string name, E_DraderexGrade grade, SkeletonDataAsset data, E_AnimationColor animationColor = E_AnimationColor.WHITE)
		{
			// 유닛 고유 인덱스
			m_index = index;
			m_honor = honor;

			// 유닛 슬롯 애니매이션 설정
			EXT_Animation.skeletonDataAsset = data;
			// Reset rebuilds the skeleton from the new data asset, and Update refreshes it before
			// the right-facing skin and the looping idle animation on track 0 are applied.
			EXT_Animation.Reset();
			EXT_Animation.Update();
			Game.SceneUtility.Animation.SetDraderexSkin(E_SkinDirection.Right, ref EXT_Animation.skeleton);
			EXT_Animation.state.SetAnimation(0, "idle", true);

			// The colour starts at white on every call, so a reused slot drops an earlier
			// darkening. BLACK then sets each channel to 0.3.
			EXT_Animation.skeleton.R = Color.white.r;
			EXT_Animation.skeleton.G = Color.white.g;
			EXT_Animation.skeleton.B = Color.white.b;
			if(animationColor == E_AnimationColor.BLACK)
			{
				EXT_Animation.skeleton.R = 0.3f;
				EXT_Animation.skeleton.G = 0.3f;
				EXT_Animation.skeleton.B = 0.3f;
			}

			EXT_Animation.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

			SetUnitInfo(honor, name, grade);
		}

		void SetUnitInfo(int honor, string name, E_DraderexGrade grade)
		{
			EXT_UnitInfoRoot.SetActive(true);
			EXT_Honor.text = honor.ToString();
			EXT_UnitName.text = name;
			// For example, a grade whose integer value is 4 gives the sprite name star_04.
			EXT_Grade.spriteName = SPRITE_GRADE_NAME + ((int)grade).ToString();
		}
	}
}
