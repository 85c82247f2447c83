/*
 * Plays the evolution cutscene as a chain of Spine animations. PlayEvolution shows the starting
 * unit, the one-shot effect and the looping background, and arms a timer; OnUpdate swaps in the
 * evolved unit once EXT_EvolutionTime seconds pass. When the effect track ends, the text animation
 * starts, and when that ends the complete button appears and the caller's callback runs. Each End
 * handler unsubscribes itself, so it fires once per run.
 */
namespace Game.Lobby
{
	using Common;
	using System;

	using UnityEngine;
	using Game.User;
	using Game.Message;
	using Game.SceneUtility;

	using Game.GUI;
	using Share;

	public class GUIEvolutionAnimation : GameGUIIElement
	{
		public GameObject EXT_UIEvolutionAnimation;
		public GameObject EXT_EvolutionCompleteButton;
		public GameObject EXT_EvolutionBackground;
		public UILabel EXT_CompleteText;

		public SkeletonAnimation EXT_Animation;
		public SkeletonAnimation EXT_BackgroundAnimation;
		public SkeletonAnimation EXT_Draderex;
		public SkeletonAnimation Ext_TextAnimation;
      

        public string EXT_DataPath = string.Empty;
        public string EXT_BackgroundPath = string.Empty;
		public string EXT_TextPath = string.Empty;

        public float EXT_EvolutionTime = 2f;
		/// <summary>
		/// Seconds since PlayEvolution, advanced only while IsEvolution is set.
		/// </summary>
		private float m_evolutionTime = 0f;
		/// <summary>
		/// True from PlayEvolution until the evolved unit has been swapped in.
		/// </summary>
		private bool IsEvolution = false;
		private bool IsShow = false;
		private string m_evolutionDraderexPath = string.Empty;
        private Action m_endEvolution;

		public bool IsEvolShow()
		{
			return IsShow;
		}

		public override void Show()
		{
			EXT_UIEvolutionAnimation.SetActive(true);
			EXT_EvolutionBackground.SetActive(true);
			IsShow = true;
		}

		public override void Hide()
		{
			EXT_UIEvolutionAnimation.SetActive(false);
			EXT_EvolutionBackground.SetActive(false);
			HideCompleteButton();
			IsShow = false;
		}

		private void ShowCompleteButton()
		{
			// Skips the call when the button is already in the wanted state.
			if (EXT_EvolutionCompleteButton.activeSelf) return;
			EXT_EvolutionCompleteButton.SetActive(true);
		}

		private void HideCompleteButton()
		{
			if (!EXT_EvolutionCompleteButton.activeSelf) return;
			EXT_EvolutionCompleteButton.SetActive(false);
		}

		public void PlayEvolution(string beginPath, string evolutionPath, Action endEvolution)
		{
			ShowDraderex(beginPath);
			ShowEffect();
			ShowBackgoround();

			m_evolutionTime = 0f;
			m_evolutionDraderexPath = evolutionPath;
			IsEvolution = true;
            // May be null; EndEvolution checks it before calling.
            m_endEvolution = endEvolution;
		}
		
		private void ShowDraderex(string path)
		{
			// The asset is cleared first, then the unit is loaded facing right, looping "idle".
			EXT_Draderex.skeletonDataAsset = null;
			Game.SceneUtility.Animation.LoadDraderex(ref EXT_Draderex, path, E_SkinDirection.Right, "idle", true);
		}

		private void ShowEffect()
		{
			SkeletonDataAsset data = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(EXT_DataPath);
			// Scale is forced to 1 only when the asset loaded.
			if(data)
				data.scale = 1f;

			EXT_Animation.skeletonDataAsset = data;
			// Reset and Update rebuild the skeleton before the End handler is attached and the
			// non-looping "evolution" track starts.
			EXT_Animation.Reset();
			EXT_Animation.Update();
			EXT_Animation.state.End += EndAnimation;
			EXT_Animation.state.SetAnimation(0, "evolution", false);
		}

		private void ShowBackgoround()
		{
			SkeletonDataAsset data = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(EXT_BackgroundPath);
			if (data)
				data.scale = 1f;

			EXT_BackgroundAnimation.skeletonDataAsset = data;
			EXT_BackgroundAnimation.Reset();
			EXT_BackgroundAnimation.Update();
			// Loops, so it has no End handler and runs until the panel is hidden.
			EXT_BackgroundAnimation.state.SetAnimation(0, "lobby-eff", true);
		}

		private void ShowTextAnimation()
		{
			SkeletonDataAsset data = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(EXT_TextPath);
			if (data)
				data.scale = 1f;

			Ext_TextAnimation.skeletonDataAsset = data;
			Ext_TextAnimation.Reset();
			Ext_TextAnimation.Update();
			Ext_TextAnimation.state.End += EndEvolution;
			Ext_TextAnimation.state.SetAnimation(0, "animation", false);
		}

		private void EndAnimation(Spine.AnimationState state, int trackIndex)
		{
			state.End -= EndAnimation;

			// The text animation starts only after the effect finishes, which chains to
			// EndEvolution.
			ShowTextAnimation();
		}

		private void EndEvolution(Spine.AnimationState state, int trackIndex)
		{
			state.End -= EndEvolution;
			// Shows the complete button before invoking the callback.
			ShowCompleteButton();

            if (m_endEvolution != null)
            {
                m_endEvolution();
            }
		}

		public void Clear()
		{
			// Drops the text animation's data so the next run starts from a fresh skeleton.
			Ext_TextAnimation.skeletonDataAsset = null;
			Ext_TextAnimation.Reset();
			Ext_TextAnimation.Update();

		}

		public override void OnBegin()
		{
		}

		public override void OnUpdate()
		{
			if (!IsEvolution) return;
			 
			// With EXT_EvolutionTime at 2, about 120 frames at 60 fps pass before the swap; this
			// timer runs apart from the effect's own end.
			m_evolutionTime += Time.deltaTime;


			if (EXT_EvolutionTime <= m_evolutionTime)
			{
				ShowDraderex(m_evolutionDraderexPath);
				// Cleared so the swap happens once per run.
				IsEvolution = false;
			}
		}

		public override void OnEnd()
		{
		}
	}
}
