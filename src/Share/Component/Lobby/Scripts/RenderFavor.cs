/*
 * Shows a single creature for the favor view on the "Screen" layer. ShowDraderex loads its
 * skeleton data by path and starts a looping idle. StartAnimation restarts idle on the data
 * already loaded, and Show and Hide toggle the object.
 */
using Game.SceneUtility;
using UnityEngine;
using Animation = Game.SceneUtility.Animation;

namespace Game.Lobby
{
    public class RenderFavor : GameRenderIElement
    {
        public SkeletonAnimation EXT_TargetDraderex;
        
        public RenderFavor()
            : base()
        {

        }

        /// <summary>
        /// Moves the creature onto the "Screen" layer once, at start-up, so the matching camera
        /// renders it.
        /// </summary>
        public void Start()
        {
            int LayerIndex = LayerMask.NameToLayer("Screen");

            if (EXT_TargetDraderex.gameObject.layer != LayerIndex)
                EXT_TargetDraderex.gameObject.layer = LayerIndex;
        }

        /// <summary>
        /// Reset and Update must follow the asset swap so the skin and idle animation apply to a
        /// skeleton built from that asset.
        /// </summary>
        public void ShowDraderex(string path)
        {
            EXT_TargetDraderex.gameObject.SetActive(true);
            EXT_TargetDraderex.skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
            EXT_TargetDraderex.Reset();
            EXT_TargetDraderex.Update();

            Animation.SetDraderexSkin(E_SkinDirection.Left, ref EXT_TargetDraderex.skeleton);
            EXT_TargetDraderex.state.SetAnimation(0, "idle", true);
        }

        public void Show()
        {
            EXT_TargetDraderex.gameObject.SetActive(true);
        }

        public void Hide()
        {
            EXT_TargetDraderex.gameObject.SetActive(false);
        }

        /// <summary>
        /// Replays idle from the start without loading new data.
        /// </summary>
        public void StartAnimation()
        {
            EXT_TargetDraderex.Reset();
            EXT_TargetDraderex.Update();
            EXT_TargetDraderex.state.SetAnimation(0, "idle", true);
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
