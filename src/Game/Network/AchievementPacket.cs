/*
 * Handles two achievement replies from the server once Http has registered them by URL. An info
 * reply passes each listed entry to the user's achievement store, and a completion reply marks one
 * achievement index complete. Both handlers stop and show an error dialog when the reply carries a
 * non-None error code.
 */
using System;
using Game;
using Game.User;
using Share;
using Share.Packet;
using UnityEngine;

namespace Game.Network
{
    public class AchievementPacket : IHttpReceive
    {
        public override void OnRegist(Http manager)
        {
            // If a handler is already registered for a path, Http keeps the existing one and
            // ignores this call.
            manager.AddReceive("/User/AchievementInfo", new Action<Share.Packet.StoC.AchievementInfo>(OnAchievementInfo));
            manager.AddReceive("/Achievement/Complete", new Action<Share.Packet.StoC.AchievementComplete>(OnAchievementComplete));
        }

        public void OnAchievementInfo(Share.Packet.StoC.AchievementInfo packet)
        {
            if (packet.ErrorCode != E_ErrorCode.None)
            {
                RecvErrorProcess.ErrorDialog(packet.ErrorCode);
                return;
            }

            if (packet.AchievementList == null)
            {
                Debug.LogError("OnAchievementInfo() List is null");
                return;
            }

            var achieveMana = IManager<UserManager>.Instance.GetAchievement();
            foreach (var value in packet.AchievementList)
            {
                achieveMana.SetAchievementData(value);
            }
        }

        public void OnAchievementComplete(Share.Packet.StoC.AchievementComplete packet)
        {
            if (packet.ErrorCode != E_ErrorCode.None)
            {
                RecvErrorProcess.ErrorDialog(packet.ErrorCode);
                return;
            }

            var achieveMana = IManager<UserManager>.Instance.GetAchievement();
            achieveMana.SetCompleteAchievement(packet.AchievementIndex);
        }
    }
}
