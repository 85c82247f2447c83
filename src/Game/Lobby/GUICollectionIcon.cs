using UnityEngine;
using Game.User;
using Game.SceneUtility;

namespace Game.Lobby
{
    /// <summary>
    /// 도감의 드라덱스 아이콘 하나 : 보유하지 않은 드라덱스는 그림자로 보인다
    /// </summary>
    public class GUICollectionIcon : InfiniteObjectInfo
    {
        public UI2DSprite EXT_Icon;
        public GameObject EXT_Shadow;

        private int m_index;

        /// <summary>
        /// 보여주고 있는 드라덱스 번호
        /// </summary>
        public int Index { get { return m_index; } }

        /// <summary>
        /// Also links the info back to this icon. When the same info is bound more than once, the
        /// last icon bound wins.
        /// </summary>
        public void SetIconInfo(CollectIconInfo info)
        {
            m_index = info.DraderexID;
            info.CollectionIcon = this;

            if (EXT_Icon != null)
                EXT_Icon.sprite2D = IconResource.CreateIconSprite(Share.E_Type.DRADEREX, info.DraderexID);
            // The shadow is shown only for a Draderex the user does not have.
            if (EXT_Shadow != null)
                EXT_Shadow.SetActive(!info.IsHas);
        }

        /// <summary>
        /// 아이콘을 누르면 (NGUI 가 보내는 OnClick) 그 드라덱스의 진화표를 연다
        /// </summary>
        void OnClick()
        {
            // Uses the ID from the last SetIconInfo call. Before any call, this is 0.
            LogicCollectionEvo.PushCollectionEvo(m_index);
        }
    }
}
