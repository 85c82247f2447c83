/*
 * Shows a single Spine creature in a collection view. Start moves it onto the "Screen" layer,
 * ShowDraderex swaps in new skeleton data and starts the idle loop, and Show, Hide and
 * StartAnimation toggle or restart it. The lifecycle hooks are empty.
 */
using Game.SceneUtility;
using UnityEngine;
using Animation = Game.SceneUtility.Animation;

namespace Game.Lobby
{
    public class RenderCollection : GameRenderIElement
    {
        public SkeletonAnimation EXT_TargetDraderex;

        public RenderCollection()
            : base()
        {

        }

        public void Start()
        {
            // NameToLayer returns -1 when no layer has that name, and that value would then be
            // assigned.
            int LayerIndex = LayerMask.NameToLayer("Screen");

            if(EXT_TargetDraderex.gameObject.layer != LayerIndex)
                EXT_TargetDraderex.gameObject.layer = LayerIndex;
        }

        /// <summary>
        /// Reset followed by Update rebuilds the skeleton from the newly assigned data. This has to
        /// happen before the skin and animation are applied, or they would go to the old skeleton.
        /// </summary>
        public void ShowDraderex(string path)
        {
            EXT_TargetDraderex.gameObject.SetActive(true);
            EXT_TargetDraderex.skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
            EXT_TargetDraderex.Reset();
            EXT_TargetDraderex.Update();

            EXT_TargetDraderex.gameObject.transform.localScale = new Vector3 (0.6f,0.6f,0.6f);
            // Runs after the old data asset has been replaced, so Unity can free it if nothing
            // else refers to it.
            Resources.UnloadUnusedAssets();

            Animation.SetDraderexSkin(E_SkinDirection.Left, ref EXT_TargetDraderex.skeleton);
            EXT_TargetDraderex.state.SetAnimation(0, "idle", true);
            
            // This looks up the renderer on this component's own object, not on the creature. It
            // is skipped when there is none.
            var meshRenderer = GetComponent<MeshRenderer>();
            if (meshRenderer != null)
                meshRenderer.sortingOrder = 2;
        }
        
        public void Show()
        {
            EXT_TargetDraderex.gameObject.SetActive(true);
        }

        public void Hide()
        {
            if (EXT_TargetDraderex == null)
                return;

            EXT_TargetDraderex.gameObject.SetActive(false);
        }

        /// <summary>
        /// Restarts the idle loop on the current skeleton data without loading anything.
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
