/*
 * Displays one selected creature in a detail view. ShowSelectDraderex loads skeleton data by asset
 * path, rebuilds the skeleton, applies the left-facing skin and loops idle. Show and Hide only
 * toggle its object.
 */
using Game.SceneUtility;
using UnityEngine;
using Animation = Game.SceneUtility.Animation;

namespace Game.Lobby
{
    public class RenderDraderexDetailUnit : GameRenderIElement
    {
        public SkeletonAnimation EXT_SelectDraderex;

        public RenderDraderexDetailUnit()
            : base()
        {

        }

        /// <summary>
        /// Activates the object, then loads the asset. Reset and Update rebuild the skeleton before
        /// skinning, and unused assets are unloaded once the old data is no longer referenced.
        /// </summary>
        public void ShowSelectDraderex(string path)
        {
            EXT_SelectDraderex.gameObject.SetActive(true);
            EXT_SelectDraderex.skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
            EXT_SelectDraderex.Reset();
            EXT_SelectDraderex.Update();
            Resources.UnloadUnusedAssets();

            Animation.SetDraderexSkin(E_SkinDirection.Left, ref EXT_SelectDraderex.skeleton);
            EXT_SelectDraderex.state.SetAnimation(0, "idle", true);
        }

        public void Show()
        {
            EXT_SelectDraderex.gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns quietly when the skeleton reference is unassigned or destroyed.
        /// </summary>
        public void Hide()
        {
            if (EXT_SelectDraderex == null)
                return;

            EXT_SelectDraderex.gameObject.SetActive(false);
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
