/*
 * Holds cross-screen match settings: the next game mode, stage and zone indices, the PvE, PvP and
 * infinity tokens, the PvP opponent, and the PvP shop IDs used as buffs. Its lifecycle hooks are
 * empty, so these values stay until a caller changes them.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;
using Share.Packet;

namespace Game.Relation
{
    public class Manager : IManager<Manager>
    {
        public Share.Const_GameMode.E_GameMode NextGameMode { get; set; }

        public E_StageType StageType { get; set; }
        public int PVEStageIndex { get; set; }
        public int PVEContentsIndex { get; set; }
        public int PVEWorldZoneIndeX { get; set; }
        public int PVPStageIndex { get; set; }
        public string InfinityToken { get; set; }
       
        public bool IsPvPMode = false;

        public string mPvPToken;
        public PvpMatchUserInfo mMatchUser = null;
        private string mPvEToken;

        List<int> mPvPItemUseID = new List<int>();
        
        #region Set/Get
        public List<int> GetUsedPvPBuff()
        {
            // Returns the live list rather than a copy, so changes made by the caller show up
            // here.
            return mPvPItemUseID;
        }
        public void AddPvPItemUseID(int PvPShopID)
        {
            // Has no duplicate check, so an ID added twice appears twice.
            mPvPItemUseID.Add(PvPShopID);
        }
        public void ClearPvPItemUseID()
        {
            mPvPItemUseID.Clear();
        }

        public void SetPvPMatchInfo(PvpMatchUserInfo matchUserInfo, string PvPToken)
        {
            this.mPvPToken = PvPToken;
            this.mMatchUser = matchUserInfo;
        }

        public void SetPvEEventInfo(string PvEToken)
        {
            // Formatting with "{0}" turns a null token into an empty string.
            this.mPvEToken = string.Format("{0}", PvEToken);
        }
        public string GetPvEToken()
        {
            return mPvEToken;
        }

        #endregion

        public override void OnBegin()
        {
            
        }
        public override void OnFixedUpdate()
        {
        }
        public override void OnEnd()
        {
        }

        public override void OnPrevScene()
        {
        }

        public override void OnNextScene()
        {
        }
            
    }
}
