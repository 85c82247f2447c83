/*
 * Runs the PvP loading screen. It has a Spine "vs" effect, two leader skeletons that follow the
 * effect's "ep" (enemy) and "pp" (player) bones every frame, two nickname labels and a progress
 * bar. OnBegin hides the screen and parks the effect. SetLeaderDraderex loads both leaders from
 * their table unit paths, and SetPvPUserNick fills in the names. Show starts the one-shot vs
 * animation, and SetProgress moves the bar. OnEnd resets the leaders and drops the references,
 * after which OnUpdate returns early.
 */
namespace Game.Battle
{
    using Game.GUI;
    using Game.Table;
    using TORROVEL;
    using Spine;
    using UnityEngine;

    public class GUIPVPLoading : GameGUIIElement
    {
        public UISlider EXT_ProgressBar;
        public SkeletonAnimation mMyLeaderDraderex;
        public SkeletonAnimation mEnemyLeaderDraderex;
        public SkeletonAnimation mStatVsEffect;
        public UILabel EXT_MyNick;
        public UILabel EXT_EnemyNick;

        public override void OnBegin()
        {
            this.Hide();

            base.transform.localPosition = Vector3.zero;
            // Applies the pose at time 0 and clears valid; Show sets valid back to true after
            // starting the animation.
            this.mStatVsEffect.Update(0f);
            this.mStatVsEffect.valid = false;

            // Order 0 keeps the effect behind the leaders, which SetSkelData gives order 1.
            if (this.mStatVsEffect.skeletonDataAsset != null)
            {
                MeshRenderer component = this.mStatVsEffect.GetComponent<MeshRenderer>();
                component.sortingOrder = 0;
            }

            // The labels stay hidden until OnUpdate first finds both bones.
            EXT_MyNick.gameObject.SetActive(false);
            EXT_EnemyNick.gameObject.SetActive(false);
        }

        public override void Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Runs every frame, so the leaders follow the bones as the vs animation moves them. The
        /// bones' skeleton-space world coordinates are used directly as the leaders' local
        /// positions.
        /// </summary>
        public override void OnUpdate()
        {
            if ((mStatVsEffect == null) || (mEnemyLeaderDraderex == null) || (mMyLeaderDraderex == null))
            {
                return;
            }

            if (mStatVsEffect.skeleton == null)
            {
                return;
            }

            Spine.Bone ep = mStatVsEffect.skeleton.FindBone("ep");
            Spine.Bone pp = mStatVsEffect.skeleton.FindBone("pp");

            if ((ep == null) || (pp == null))
            {
                return;
            }

            mEnemyLeaderDraderex.transform.localPosition = new Vector3(ep.worldX, ep.worldY, 0);
            mMyLeaderDraderex.transform.localPosition = new Vector3(pp.worldX, pp.worldY, 0);

            EXT_MyNick.gameObject.SetActive(true);
            EXT_EnemyNick.gameObject.SetActive(true);
        }

        public override void OnEnd()
        {
            if (mMyLeaderDraderex != null)
            {
                mMyLeaderDraderex.Reset();
            }

            if (mEnemyLeaderDraderex != null)
            {
                mEnemyLeaderDraderex.Reset();
            }

            // With these null, the first check in OnUpdate returns, so neither the leaders nor the
            // labels change until the references are set again.
            this.mEnemyLeaderDraderex = null;
            this.mMyLeaderDraderex = null;
        }

        private void EndEffect(Spine.AnimationState state, int trackIndex)
        {
        }

        /// <summary>
        /// Plays "vs" once on track 0, and Update(0) applies its first frame straight away.
        /// Removing EndEffect before adding it keeps a single subscription across repeated Show
        /// calls.
        /// </summary>
        public override void Show()
        {
            base.Show();

            if (mStatVsEffect.skeletonDataAsset)
            {
                mStatVsEffect.skeletonDataAsset.scale = 1f;
            }
            mStatVsEffect.state.SetAnimation(0, "vs", false);
            mStatVsEffect.Update(0f);

            mStatVsEffect.state.End -= new Spine.AnimationState.StartEndDelegate(this.EndEffect);
            mStatVsEffect.state.End += new Spine.AnimationState.StartEndDelegate(this.EndEffect);
            mStatVsEffect.valid = true;
        }

        /// <summary>
        /// Reset is called after the data is assigned so the skeleton is rebuilt from the new asset
        /// before its skin and animation are set. The "L" skin is used only if the data has one;
        /// "idle" loops on track 0, and the renderer takes the given sorting order.
        /// </summary>
        private void SetSkelData(SkeletonAnimation SkelAni, SkeletonDataAsset data, int layer)
        {
            SkelAni.skeletonDataAsset = data;
            SkelAni.Reset();

            if (SkelAni.skeleton.data.FindSkin("L") != null)
            {
                SkelAni.skeleton.SetSkin("L");
            }

            SkelAni.Update(0f);
            SkelAni.state.SetAnimation(0, "idle", true);

            if (SkelAni.skeletonDataAsset != null)
            {
                MeshRenderer component = SkelAni.GetComponent<MeshRenderer>();
                component.sortingOrder = layer;
            }
        }

        /// <summary>
        /// Returns false if either table row or skeleton asset is missing. The player's leader is
        /// set up before the enemy asset is loaded, so a false from that last check leaves the
        /// player's leader already changed.
        /// </summary>
        public bool SetLeaderDraderex(int MyDradeRexID, int EnemyDraderexID)
        {
            Game.Table.Unit myDigiDataByTable = Game.Table.Manager.Get<Game.Table.Unit>(MyDradeRexID); 
            Game.Table.Unit enDigiDataByTable = Game.Table.Manager.Get<Game.Table.Unit>(EnemyDraderexID);


            if (myDigiDataByTable == null)
            {
                return false;
            }

            if (enDigiDataByTable == null)
            {
                return false;
            }


            SkeletonDataAsset assetMyDradeRex = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(myDigiDataByTable.UnitPath);

            if (assetMyDradeRex == null)
            {
                return false;
            }

            SetSkelData(mMyLeaderDraderex, assetMyDradeRex, 1);

            SkeletonDataAsset assetEnDradeRex = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(enDigiDataByTable.UnitPath);

            if (assetEnDradeRex == null)
            {
                return false;
            }

            SetSkelData(mEnemyLeaderDraderex, assetEnDradeRex, 1);
            return true;
        }

        /// <summary>
        /// A null name shows "UnKnown", while an empty string is shown as it is.
        /// </summary>
        public void SetPvPUserNick(string MyNick, string EnemyNick)
        {
            if (MyNick == null)
            {
                EXT_MyNick.text = "UnKnown";
            }
            else
            {
                EXT_MyNick.text = MyNick;
            }


            if (EnemyNick == null)
            {
                EXT_EnemyNick.text = "UnKnown";
            }
            else
            {

                EXT_EnemyNick.text = EnemyNick;
            }
        }

        /// <summary>
        /// Sets min/max as the slider value, for example 3 of 4 gives 0.75. This is float division,
        /// so a max of 0 yields Infinity or NaN instead of an exception. Nothing happens if no bar
        /// is assigned.
        /// </summary>
        public void SetProgress(int min, int max)
        {
            if (EXT_ProgressBar)
            {
                this.EXT_ProgressBar.value = ((float)min) / ((float)max);
            }
        }
    }
}
