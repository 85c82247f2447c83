/*
 * Shows the animated model of one selected unit in the lobby. SetSelectDraderex looks the unit up
 * in the inventory, swaps its skeleton data into the SkeletonAnimation and starts the idle loop;
 * Show and Hide toggle the info object.
 */
using UnityEngine;

namespace Game.Lobby
{
    public class GUIDraderexInfo : GameGUIIElement 
    {
        public GameObject EXT_UIDraderexInfo;

        public GameObject EXT_SelectDraderex;

        long m_draderexId = 0L;

        /// <summary>
        /// Set on every SetSelectDraderex call, even when no item matches the id.
        /// </summary>
        public long SelectDraderexId { get { return m_draderexId; } }

        /// <summary>
        /// Show and Hide only call SetActive when the object's own active flag would change.
        /// </summary>
        public override void Show()
        {
            if (EXT_UIDraderexInfo.activeSelf == true)
                return;
           
            EXT_UIDraderexInfo.SetActive( true );
        }

        public override void Hide()
        {
            if (EXT_UIDraderexInfo.activeSelf == false)
                return;

            EXT_UIDraderexInfo.SetActive( false );
        }

        public void SetSelectDraderex( long draderexId )
        {
            m_draderexId = draderexId;
            LogicManager logic = LogicManager.Instance;
            Inventory inventory = logic.Get<Inventory>();

            Game.User.DraderexItem unitData = inventory.GetItem(Share.E_Type.DRADEREX, draderexId) as Game.User.DraderexItem;
            if (unitData == null)
                return;

            SkeletonAnimation animObj = EXT_SelectDraderex.GetComponent<SkeletonAnimation>();

            // Loads skeleton data by the unit table's path. Reset rebuilds the skeleton from it
            // before the skin and animation are set, and Update applies the new pose at once.
            var data = Game.AssetManager.Instance.Load<SkeletonDataAsset>(unitData.Data.UnitPath);
            animObj.skeletonDataAsset = data;

            animObj.Reset();
            animObj.loop = true;
            animObj.skeleton.SetSkin("L");
            animObj.AnimationName = "idle";
            animObj.Update();

            // Frees assets no longer referenced, such as the previous unit's skeleton data.
            Resources.UnloadUnusedAssets();
        }

        public override void OnBegin() { }

        public override void OnUpdate() { }

        public override void OnEnd() { }

    }
}
