/*
 * Shows one PVP team slot either as an empty placeholder or as a unit with a right-facing idle
 * Spine animation, name, grade star sprite and leader mark. SetUnit stores the slot's index and
 * ID, rebuilds the animation from the given skeleton data, fills the info and then switches off
 * the empty view. ShowEmptySlot and HideEmptySlot toggle the two views as opposites, and Start
 * moves the animation object onto the Screen layer.
 */
using UnityEngine;
using Game;
using Game.User;
using Share;

namespace Game.Lobby
{
    public class GUIPVPSlot : MonoBehaviour
    {
        /// <summary>
        /// Grade sprite names are this prefix plus the grade's integer value, so a grade worth 3
        /// gives star_03.
        /// </summary>
        const string SPRITE_GRADE_NAME = "star_0";

        public GameObject EXT_EmptySlot;
        public SkeletonAnimation EXT_Animation;
        public GameObject EXT_UnitInfoRoot;
        public GameObject EXT_SlotRoot;
        public UILabel EXT_UnitName;
        public UISprite EXT_Grade;
        public UILabel EXT_EmptyMessage;
        public UISprite EXT_Leader;

        int m_index;
        long m_id;

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public long ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        void Start()
        {
            int pvpLayer = LayerMask.NameToLayer("Screen");
            if (EXT_Animation.gameObject.layer != pvpLayer)
                EXT_Animation.gameObject.layer = pvpLayer;
        }

        void Update()
        {
        }

        public void ShowEmptySlot()
        {
            EXT_EmptySlot.SetActive(true);
            EXT_Animation.gameObject.SetActive(false);
            EXT_UnitInfoRoot.gameObject.SetActive(false);
        }

        public void HideEmptySlot()
        {
            EXT_EmptySlot.SetActive(false);
            EXT_Animation.gameObject.SetActive(true);
            EXT_UnitInfoRoot.gameObject.SetActive(true);
        }

        public void EnableUnit(bool isEnable)
        {
            EXT_Animation.gameObject.SetActive(isEnable);
        }

        public void Dim(bool isDim)
        {
            Spine.Skeleton skeleton = EXT_Animation.skeleton;
            if (skeleton == null)
                return;

            // The dark tint is written first and replaced with full colour when isDim is false, so
            // one call both dims and restores.
            skeleton.R = 0.1f;
            skeleton.G = 0.1f;
            skeleton.B = 0.1f;

            if (isDim == false)
            {
                skeleton.R = 1.0f;
                skeleton.G = 1.0f;
                skeleton.B = 1.0f;
            }
        }

        public void SetUnit(int index, long id, string name, E_DraderexGrade grade, SkeletonDataAsset data, bool isLeader)
        {
            m_index								= index;
            m_id								= id;
            EXT_Animation.skeletonDataAsset		= data;
            // Reset has to follow the data asset assignment so that state and skeleton exist
            // before the skin and idle animation are set.
            EXT_Animation.Reset();
            EXT_Animation.Update();
            SceneUtility.Animation.SetDraderexSkin(SceneUtility.E_SkinDirection.Right, ref EXT_Animation.skeleton);
            EXT_Animation.state.SetAnimation(0, "idle", true);

            EXT_Animation.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1f);

            SetUnitInfo(name, isLeader, grade);

            HideEmptySlot();
        }

        private void SetUnitInfo(string name, bool isLeader, E_DraderexGrade grade)
        {
            EXT_UnitInfoRoot.SetActive(true);

            EXT_UnitName.text = name;
            EXT_Grade.spriteName = SPRITE_GRADE_NAME + (int)grade;
            EXT_Leader.gameObject.SetActive(isLeader);
        }
    }
}
