/*
 * Drives two Spine skeletons in the lobby evolution view, one set by ShowSelectDraderex and one by
 * ShowSpendable, each loaded from an asset path when asked. Both show methods follow the same
 * order: activate the object, assign the loaded data, rebuild, apply the left-facing skin, then
 * loop "idle". Show and Hide toggle both objects together, and the render lifecycle overrides do
 * nothing.
 */
using Game.SceneUtility;
using UnityEngine;
using Animation = Game.SceneUtility.Animation;

namespace Game.Lobby
{
    public class RenderEvolution : GameRenderIElement
    {
        public SkeletonAnimation EXT_SelectDraderex;
        public SkeletonAnimation EXT_EvolutionDraderex;

        public RenderEvolution()
            : base()
        {

        }

        public void ShowSelectDraderex(string path)
        {
            EXT_SelectDraderex.gameObject.SetActive(true);
            EXT_SelectDraderex.skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
            // Reset and Update run after the new data asset is assigned so the skeleton and state
            // are rebuilt from it before the skin and animation are applied.
            EXT_SelectDraderex.Reset();
            EXT_SelectDraderex.Update();

            // The skeleton field is passed by ref, so the helper can replace the skeleton object
            // itself.
            Animation.SetDraderexSkin(E_SkinDirection.Left, ref EXT_SelectDraderex.skeleton);
            EXT_SelectDraderex.state.SetAnimation(0, "idle", true);
        }

        /// <summary>
        /// Targets EXT_EvolutionDraderex with the same steps that ShowSelectDraderex applies to the
        /// other skeleton.
        /// </summary>
        public void ShowSpendable(string path)
        {
            EXT_EvolutionDraderex.gameObject.SetActive(true);
            EXT_EvolutionDraderex.skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
            EXT_EvolutionDraderex.Reset();
            EXT_EvolutionDraderex.Update();

            Animation.SetDraderexSkin(E_SkinDirection.Left, ref EXT_EvolutionDraderex.skeleton);
            EXT_EvolutionDraderex.state.SetAnimation(0, "idle", true);
        }

        public void Show()
        {
            EXT_SelectDraderex.gameObject.SetActive(true);
            EXT_EvolutionDraderex.gameObject.SetActive(true);
        }

        public void Hide()
        {
            EXT_SelectDraderex.gameObject.SetActive(false);
            EXT_EvolutionDraderex.gameObject.SetActive(false);
        }

        public override void OnBegin()
        {

        }
        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {

        }


    }

}
