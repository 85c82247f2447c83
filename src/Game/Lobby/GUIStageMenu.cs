/*
 * Stage selection list backed by a PrefabPool created in OnBegin. Add requests a pooled item, tags
 * it with its stage index through IntIndex and fills its GUIStage fields. Show activates the menu,
 * repositions the grid and sets the title. Hide returns pooled children before deactivating the
 * menu. The pool callbacks parent new items under the scroll view, add IntIndex at creation, and
 * toggle activity on request and return.
 */
using UnityEngine;
using System;
using TORROVEL;

using Game;
using Game.Table;
using Game.SceneUtility;

namespace Game.Lobby
{
	public class GUIStageMenu : GameGUIIElement
	{
		public GameObject EXT_StageMenuItem;
		public UIScrollView EXT_ScrollView;
		public UILabel EXT_NameLabel;
		public GUIStageMenuEvents EXT_StageMenuEvents;

		public UISprite		EXT_SelectImage;

		private PrefabPool m_stagePool = null;

		public void Add(
			string name,
			int index,
			bool isEnabled,
			bool isClear,
			string path,
			int waveCount,
			int reqLev,
			int reqSoul)
		{
			// m_stagePool exists only after OnBegin, so Add needs OnBegin to have run first.
			GameObject item = m_stagePool.Request();

			Game.GUI.IntIndex intIndex = item.GetComponent<Game.GUI.IntIndex>();
			intIndex.Index = index;

			GUIStage stage = item.GetComponent<GUIStage>();
			stage.Name = name;
			stage.isEnabled = isEnabled;
			// Disabled stages are tinted red but still added to the list.
			stage.TintColor = isEnabled ? Color.white : Color.red;
			stage.IsClear = isClear;
			stage.Icon = SpriteResource.Generate(path);
			stage.WaveCount = waveCount.ToString();
			stage.ReqLevel = reqLev;
			stage.ReqSoul = reqSoul;

			var button = stage.GetComponent<UIButton>();
			// Clears any handlers left on a reused item's button.
			button.onClick.Clear();
		}

		public override void OnBegin()
		{
			m_stagePool = new PrefabPool(
				EXT_StageMenuItem,
				ItemPoolCreate,
				ItemPoolRequest,
				ItemPoolReturn,
				true);

			Hide();
		}

		public override void OnUpdate(){}
		public override void OnEnd(){}

		public void Show(string label , Vector2 selectPosition )
		{
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.SetActive(true);
			
			// The grid is on the scroll view object, where pooled items are parented, so
			// Reposition lays out the requested items.
			UIGrid StageGrid = EXT_ScrollView.GetComponent<UIGrid>();
			StageGrid.Reposition();
			EXT_NameLabel.text = label;
		}		

		public override void Hide()
		{
			int nItemCount = EXT_ScrollView.transform.childCount;
			for (int i = 0; i < nItemCount;++i)
			{
				Transform item = EXT_ScrollView.transform.GetChild(i);

				// Only children with a GUIStageList component are handed back to the pool; other
				// children stay as they are.
				if(null != item.GetComponent<GUIStageList>())
				{
					m_stagePool.Return(item.gameObject);
				}
			}
			gameObject.SetActive(false);
		}

		private void ItemPoolCreate(GameObject target)
		{
			target.gameObject.SetActive(false);
			target.transform.parent = EXT_ScrollView.transform;
			// IntIndex is added once at creation, so Add finds it on every pooled item.
			target.AddComponent<Game.GUI.IntIndex>();
		}

		private void ItemPoolRequest(GameObject target)
		{
			target.gameObject.SetActive(true);
			target.transform.localScale = Vector3.one;
		}

		private void ItemPoolReturn(GameObject target)
		{
			target.gameObject.SetActive(false);
		}
	}
}
