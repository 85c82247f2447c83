using UnityEngine;

namespace Game.Lobby
{
    public class GUIBoss : MonoBehaviour
    {
        public SkeletonAnimation    EXT_Animation;

        //번호를 넘겨주면 어떤 스파인이 되는지.
        public void SetBoss(int bossIndex)
        {
            //Unit 데이터 가져오기.
            Game.Table.Unit SkeletonType = null;
            SkeletonType = Game.Table.Manager.Get<Game.Table.Unit>(bossIndex);
            
            //경로에 있는 스파인 로드.            
            SkeletonDataAsset skeletonAsset = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(SkeletonType.UnitPath);
            
			//스파인 애니메이션에 애셋 띄우기.
            EXT_Animation.skeletonDataAsset = skeletonAsset;
            
			//스파인 리셋.
            EXT_Animation.Reset();
            EXT_Animation.Update();

            //무슨 스파인인지.
            EXT_Animation.skeleton.SetSkin("L");

            //애니메이션 셋팅.
            EXT_Animation.state.SetAnimation(0, "idle", true);

        }
    }

}
