/*
 * Draws the compose scene: a background effect skeleton plus one creature skeleton. Both are kept
 * on the same layer, which is "ScreenNext" from Start, or any layer passed to SetLayer. Show
 * activates both objects and plays the background. ShowDraderex loads and idles the creature on
 * its own, so callers call it separately. OnBegin resets the background data scale to 1.
 */
using Game.SceneUtility;
using UnityEngine;
using Animation = Game.SceneUtility.Animation;

namespace Game.Lobby
{
    public class RenderCompose : GameRenderIElement
    {
        public SkeletonAnimation EXT_BackGround;
        public SkeletonAnimation EXT_TargetDraderex;

        public RenderCompose()
            : base()
        {

        }

        public void Start()
        {
            SetLayer("ScreenNext");
        }

        /// <summary>
        /// NameToLayer gives -1 for an unknown name. The assignment is skipped when the layer
        /// already matches.
        /// </summary>
        public void SetLayer(string layerString)
        {
            int LayerIndex = LayerMask.NameToLayer(layerString);

            if (EXT_BackGround.gameObject.layer != LayerIndex)
                EXT_BackGround.gameObject.layer = LayerIndex;

            if (EXT_TargetDraderex.gameObject.layer != LayerIndex)
                EXT_TargetDraderex.gameObject.layer = LayerIndex;
        }

        public void ShowDraderex(string path)
        {
            EXT_TargetDraderex.gameObject.SetActive(true);
            // The creature must be assigned a new asset and then Reset and Update, so the skin and
            // idle animation act on a skeleton built from that asset.
            EXT_TargetDraderex.skeletonDataAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(path);
            EXT_TargetDraderex.Reset();
            EXT_TargetDraderex.Update();

            Animation.SetDraderexSkin(E_SkinDirection.Left, ref EXT_TargetDraderex.skeleton);
            EXT_TargetDraderex.state.SetAnimation(0, "idle", true);
        }

        /// <summary>
        /// Always loads the same compose asset. Track 1 loops COMPOSE1 underneath, while track 0
        /// plays the caller's animation once on top.
        /// </summary>
        public void ShowBackGround(string aniname, Spine.AnimationState.EventDelegate eventDel = null)
        {
            var compser = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>("Data/GUI/Effect/compose_SkeletonData.asset");
            this.EXT_BackGround.skeletonDataAsset = compser;
            EXT_BackGround.Reset();
            EXT_BackGround.Update();
            EXT_BackGround.state.SetAnimation(1, "COMPOSE1", true);
            EXT_BackGround.state.SetAnimation(0, aniname, false);
            // The delegate is attached to the background state's Event, so the caller receives the
            // Spine events raised by these animations.
            if (eventDel != null)
                EXT_BackGround.state.Event += eventDel;
        }

        /// <summary>
        /// Activates both objects before the background animation is set, so the background is
        /// visible as soon as it plays. The creature keeps whatever data it last had.
        /// </summary>
        public void Show(string aniname, Spine.AnimationState.EventDelegate eventDel = null)
        {
            EXT_BackGround.gameObject.SetActive(true);
            EXT_TargetDraderex.gameObject.SetActive(true);
            ShowBackGround(aniname, eventDel);
        }

        public void Hide()
        {
            EXT_BackGround.gameObject.SetActive(false);
            EXT_TargetDraderex.gameObject.SetActive(false);
        }

        public override void OnBegin()
        {
            // The Unity bool conversion skips this when the skeleton or its data asset is missing
            // or destroyed.
            if (EXT_BackGround && EXT_BackGround.skeletonDataAsset)
                EXT_BackGround.skeletonDataAsset.scale = 1;
        }
        public override void OnUpdate()
        {

        }

        public override void OnEnd()
        {
        }


    }

}
