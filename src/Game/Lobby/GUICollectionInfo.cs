/*
 * Fills one collection group row: a Draderex icon per slot with a shadow over the ones not yet
 * collected, a collected/total label, the reward icon and amount, and one of two reward states.
 * The caller sets slots, reward and text separately. ActiveCompleteButton and ActiveRewardComplete
 * each turn the other object off, so only one state shows at a time.
 */
using UnityEngine;
using Game.SceneUtility;

namespace Game.Lobby
{
    /// <summary>
    /// 도감 그룹 한 줄 : 모을 드라덱스 아이콘들, 모은 수, 완성 보상과 보상 받기 버튼
    /// </summary>
    public class GUICollectionInfo : MonoBehaviour
    {
        public UI2DSprite[] EXT_CollectionIcon;
        public GameObject[] EXT_CollectionShadow;   // 아직 모으지 않은 드라덱스를 가린다
        public UILabel EXT_Name;
        public UILabel EXT_CollectCount;
        public UI2DSprite EXT_RewardIcon;
        public UILabel EXT_RewardCount;
        public GameObject EXT_CompleteButton;       // 다 모았고 보상을 아직 받지 않았을 때
        public GameObject EXT_RewardComplete;       // 보상을 이미 받았을 때

        /// <summary>
        /// A slot past the end of EXT_CollectionIcon is ignored. An index of 0 hides the icon and
        /// never shows its shadow, so empty slots stay blank. If the shadow array is shorter than
        /// the icon array, only the icon is set for the extra slots.
        /// </summary>
        public void SetCollectionIcon(int slot, int draderexIndex, bool isCollection)
        {
            if (EXT_CollectionIcon == null || slot >= EXT_CollectionIcon.Length)
                return;

            EXT_CollectionIcon[slot].gameObject.SetActive(draderexIndex != 0);
            EXT_CollectionIcon[slot].sprite2D = IconResource.CreateIconSprite(Share.E_Type.DRADEREX, draderexIndex);

            if (EXT_CollectionShadow != null && slot < EXT_CollectionShadow.Length)
                EXT_CollectionShadow[slot].SetActive(draderexIndex != 0 && !isCollection);
        }

        public void SetReward(string iconPath, int count)
        {
            EXT_RewardIcon.sprite2D = IconResource.CreateIconSprite(iconPath);
            EXT_RewardCount.text = count.ToString();
        }

        public void ActiveCompleteButton()
        {
            EXT_RewardComplete.SetActive(false);
            EXT_CompleteButton.SetActive(true);
        }

        public void ActiveRewardComplete()
        {
            EXT_CompleteButton.SetActive(false);
            EXT_RewardComplete.SetActive(true);
        }

        public void SetTextInfo(string name, int collectedCount, int collectionCount)
        {
            EXT_Name.text = name;
            // For example, 3 collected out of 5 gives the text 3/5.
            EXT_CollectCount.text = collectedCount.ToString() + "/" + collectionCount.ToString();
        }
    }
}
