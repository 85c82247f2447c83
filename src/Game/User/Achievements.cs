/*
 * Holds one achievement's table and progress values and can push them into a bound list item.
 * CreateAchievementData copies its arguments into a new instance, always starting with IsComplete
 * false and UpdateSendCount zero. RefreshComponent is the only link to the UI: it updates
 * ItemComponent only when that component is a GUIAchievementItem currently showing the same
 * achievement index.
 */
using Game.Lobby;
using System;
using UnityEngine;
using Packet = Share.Packet;

namespace Game.User
{
    public class AchievementData
    {
        public int Categoty { get; set; }
        public int AchIndex { get; set; }
        public int ItemIndex { get; set; }
		public int Type { get; set; }
        public int RewardIndex { get; set; } // 클라이언트 스크립트 내에서 계산됨
        public int RewardId { get; set; }
        public int RewardCount { get; set; }
        public int MaxCount { get; set; }
        public int CurrentCount { get; set; }
		public int Require { get; set; }
		
        public bool IsComplete { get; set; }

        public string Title { get; set; }
        public string Desc { get; set; }
        public string TitlePath { get; set; }

        public int Condition { get; set; }

        public int UpdateSendCount { get; set; }

        /// <summary>
        /// Set from outside and may be null or any Component, so RefreshComponent checks its type
        /// before using it.
        /// </summary>
        public Component ItemComponent { get; set; }

        public void RefreshComponent()
        {
            if(ItemComponent == null)
                return;

            GUIAchievementItem AchItem = ItemComponent as GUIAchievementItem;
            if(AchItem == null)
                return;

            // If the item's Achindex differs, for example 12 against this AchIndex 7, the item is
            // left unchanged so it never shows another achievement's data.
            if(AchItem.Achindex != AchIndex)
                return;

            AchItem.SetAchieveItem(this);
        }
        
        public static AchievementData CreateAchievementData(int achIndex, int category, int itemIndex, int type, int rewardIndex, int rewardId, int rewardCount, int maxCount, int condition, int currentCount, int require, string title, string desc, string titlePath)
        {
            var data = new AchievementData
            {
                Categoty = category,
                AchIndex = achIndex,
                ItemIndex = itemIndex,
				Type = type,
                RewardIndex = rewardIndex,
                RewardId = rewardId,
                RewardCount = rewardCount,
                MaxCount = maxCount,
                CurrentCount = currentCount,
				Require = require,
                Title = title,
                Desc = desc,
                TitlePath = titlePath,
                Condition = condition,
                IsComplete = false,
                UpdateSendCount = 0
            };

            return data;
        }
    }
}
