/*
 * Shows a single reward item with its icon, count and description. Outside code enables the retry,
 * next and lobby buttons one by one. Show and Hide act on the root object without calling the base
 * versions, and Hide also turns off the EXT_NoneClick object.
 */
using UnityEngine;
using Game.SceneUtility;
using Game.Table;
using Share;
using Game.Relation;

namespace Game.Battle
{
    /// <summary>
    /// 보상 레이블 표시 트랜스폼.
    /// </summary>
    public class GUIGameRewardSingle : GameGUIIElement
    {
        /// <summary>
        /// 아이템 슬롯들.
        /// </summary>
        public UI2DSprite EXT_RewardItem;
        public UILabel EXT_RewardItemValue;
        public UILabel EXT_RewardItemInfo;

        /// <summary>
        /// 다시하기 버튼.
        /// </summary>
        public UIButton EXT_RetryButton;

        /// <summary>
        /// 다음 단계 버튼.
        /// </summary>
        public UIButton EXT_NextButton;

        /// <summary>
        /// 로비화면 버튼.
        /// </summary>
        public UIButton EXT_LobbyButton;

        public BoxCollider EXT_NoneClick;

        public GameObject EXT_Root;

        public override void Show()
        {
            EXT_Root.gameObject.SetActive(true);
        }

        public override void Hide()
        {
            EXT_Root.gameObject.SetActive(false);
            EXT_NoneClick.gameObject.SetActive(false);
        }

        public override void OnBegin()
        {
            // Starts hidden with the root centred.
            Hide();
            EXT_Root.transform.localPosition = Vector3.zero;
        }

        public override void OnUpdate() {}

        public override void OnEnd()
        {

        }

        public void SetNoneClickBox(bool isShow)
        {
            EXT_NoneClick.gameObject.SetActive(isShow);
        }

        public void SetRetryButtonEnable(bool isEnable)
        {
            EXT_RetryButton.isEnabled = isEnable;
        }

        public void SetLobbyButtonEnable(bool isEnable)
        {
            EXT_LobbyButton.isEnabled = isEnable;
        }

        public void SetNextButtonEnable(bool isEnable)
        {
            EXT_NextButton.isEnabled = isEnable;
        }

        public void SetRewardItem(Share.E_Type rewardType, int rewardValue)
        {
            EXT_RewardItem.sprite2D = IconResource.CreateIconSprite(rewardType, rewardValue);

            // Eggs show no count; every other type shows the icon count after an x, for example
            // x5.
            if (rewardType != E_Type.EGG)
                EXT_RewardItemValue.text = "x" + IconResource.GetItemIconCount(rewardType, rewardValue);
            else
                EXT_RewardItemValue.text = string.Empty;

            // The description is looked up by the same type and value as the icon.
            EXT_RewardItemInfo.text = ItemText.GetDescription(rewardType, rewardValue);
        }
    }
}
