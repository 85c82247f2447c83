/*
 * Loading screen with a progress slider, a unit picture loaded by index, and its description text.
 * OnBegin hides the screen and centres it. Callers then set the unit and report progress as a pair
 * of numbers whose ratio fills the bar.
 */
using UnityEngine;
using Game.Table;
using Share.Table;
using Game.SceneUtility;

namespace Game.Battle
{
    public class GUILoading : GameGUIIElement
    {
        /// <summary>
        /// 로딩 프로그레스 바.
        /// </summary>
        public UISlider EXT_ProgressBar;
        /// <summary>
        /// 유닛 정보.
        /// </summary>
        public UILabel EXT_UnitDesc;
        /// <summary>
        /// 유닛.
        /// </summary>
        public UI2DSprite EXT_Draderex;

        public override void OnBegin()
        {
            Hide();
            transform.localPosition = Vector3.zero;  
        }
        
        public override void OnUpdate() {}
        
        public override void OnEnd() {}
        
        /// <summary>
        /// 유닛 정보를 설정한다.
        /// </summary>
        public void SetUnitInformation(int nIndex, string desc)
        {
            // The material path is built from the index: 3 gives
            // Data/GUI/Loading/LoadingChar_3.mat.
            string path = "Data/GUI/Loading/LoadingChar_" + nIndex + ".mat";
            EXT_Draderex.material = IconResource.CreateIconMaterial(path);
            EXT_UnitDesc.text = desc;
        }
        
        /// <summary>
        /// 프로그레스 바를 설정한다.
        /// </summary>
        public void SetProgress(int min, int max)
        {
            // A min of 25 out of a max of 100 fills a quarter of the bar; the float division gives
            // infinity or NaN when max is zero.
            EXT_ProgressBar.value = (float)min / (float)max;
        }
    }
}
