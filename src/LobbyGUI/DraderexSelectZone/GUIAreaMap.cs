using UnityEngine;
using System.Collections.Generic;

namespace Game.Lobby
{
    public class GUIAreaMap : MonoBehaviour
    {
        public UILabel Title;
        public UI2DSprite Background;

        //지역 지도 자체.
        public GameObject InnerLayer;        

        /// <summary>
        /// 퀘스트 지도 안의 길 전체, 퀘스트 진행시에 다음 진행 노드를 표시하기 위해 loop문을 돌릴 때 사용하는 변수입니다.
        /// </summary>
        public GameObject RoadLayer;

        Dictionary<int, GUILocalArea> m_localAreaList = new Dictionary<int, GUILocalArea>();
       
        public void SetTitle(string name)
        {
            Title.text = name;
        }

        public UIScrollView ScrollView
        {
            get { return InnerLayer.GetComponent<UIScrollView>(); }
        }

        public void AddLocalArea(int key, GUILocalArea localArea)
        {
            m_localAreaList.Add(key, localArea);
        }

        public Dictionary<int, GUILocalArea> LocalAreaList
        {
            get { return m_localAreaList; }
        }
    }
}
