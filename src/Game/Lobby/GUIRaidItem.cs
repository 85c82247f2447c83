/*
 * Fills one raid list entry with its index, level text, boss name and face, and switches it
 * between a normal state and a dimmed state. SetRaidItem sets the normal state and Dim overrides
 * part of it, so the order of the two calls decides what shows.
 */
using UnityEngine;
using Game.SceneUtility;

namespace Game.Lobby
{
	public class GUIRaidItem : MonoBehaviour
	{
		public UILabel EXT_RaidLevel;
		public GameObject EXT_RaidLevelRoot;
		public UILabel EXT_RaidIndex;
		public UILabel EXT_BossName;
		public GameObject EXT_Dim;
		public UI2DSprite EXT_BossFace;
		public UISprite EXT_Clear;

		/// <summary>
		/// Puts the entry in its normal state: index, name and face are shown, and the level root
		/// and dim overlay are hidden. The clear mark is shown only when isClear is true.
		/// </summary>
		public void SetRaidItem(int index, string level, string bossName, string bossFace, bool isClear)
		{
			EXT_RaidIndex.text = index.ToString();
			EXT_RaidLevel.text = level.ToString();
			EXT_BossName.text = bossName;
			EXT_BossFace.sprite2D = SpriteResource.Generate(bossFace);
			EXT_RaidIndex.gameObject.SetActive(true);
			EXT_BossName.gameObject.SetActive(true);
			EXT_BossFace.gameObject.SetActive(true);
			EXT_RaidLevelRoot.gameObject.SetActive(false);
			EXT_Dim.gameObject.SetActive(false);
			EXT_BossFace.gameObject.SetActive(true);

			if(isClear)
			{
				EXT_Clear.gameObject.SetActive(true);
			}
			else
			{
				EXT_Clear.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 클리어한 보스
		/// </summary>
		public void Dim()
		{
			// Reverses the visibility that SetRaidItem sets by showing the level root and dim
			// overlay and hiding the face. Call it after SetRaidItem, because SetRaidItem hides
			// these again.
			EXT_RaidLevelRoot.gameObject.SetActive(true);
			EXT_Dim.gameObject.SetActive(true);
			EXT_BossFace.gameObject.SetActive(false);

			// Needs a UIButton on the same GameObject. Clearing its onClick list leaves the dimmed
			// entry with no click handlers.
			UIButton button = GetComponent<UIButton>();
			button.onClick.Clear();
		}

		void Start()
		{
		}

		void Update()
		{
		}
	}
}
