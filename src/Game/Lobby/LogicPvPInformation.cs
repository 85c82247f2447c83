/*
 * Keeps a static cache of PvP ranking data and throttles the requests that fill it. Each Send
 * method checks that the season has not ended and that its flag is still set, sends a packet, then
 * clears the flag so a repeat call is refused. OnUpdate adds frame time to three timers and sets
 * the flags again when they expire: after two minutes for the ranking pages, and after one minute
 * for the player's own rank and the friend list. The Add methods store incoming entries in place
 * of any entry with the same rank. Every field is static, so all instances share the same state.
 */
using UnityEngine;
using System.Collections.Generic;
using Share.Packet;

namespace Game.Lobby
{
	public class PvPInformation : GameLogicIElement
	{
		public PvPInformation() {}
		/// <summary>
		/// One flag for each of pages 0 to 4; true means the page may be requested again.
		/// </summary>
		public static bool[] mRefreshFlag = { true, true, true, true, true }; //해당 페이지의 값을 가져왔는지

		public static bool mMyPvPRankRefreshFlag = true;    // 내 PvP Rank 정보
		public static bool mPvPFriendRankRefreshFlag = true;    // PvP Rank Info
        
		public static List<RankingInfo> mRankingList = new List<RankingInfo>();
		public static List<RankingInfo> mMyRankingList = new List<RankingInfo>();

		/// <summary>
		/// Page p covers ranks p*50+1 through (p+1)*50.
		/// </summary>
		public static int mPageShowRankValue = 50;                         // 페이지별로 표시 할 값의 갯수

		/// <summary>
		/// Seconds since the last request, advanced in OnUpdate; the two Send methods that reset
		/// these timers restart their windows.
		/// </summary>
		static float mCurPvPRakInfoRefreshTime = 0.0f;     // 마지막 조회후 지난 시간
		static float mCurMyPvPRakInfoRefreshTime = 0.0f; // 마지막 조회후 지난 시간
		static float mCurPvPFriendRankInfoRefreshTime = 0.0f;     // 마지막 조회후 지난 시간

		public bool IsNextPageExistence(int curpage)
		{
			// Example: with curpage 2 and 80 entries, 80 < 100 gives false; with 100 or more
			// entries it gives true.
			if ( mRankingList.Count < curpage * mPageShowRankValue)
			{
				return false;   // 다음 페이지가 없음.
			}
			else
			{
				return true;
			}
		}

		// PVP 랭킹 조회
		public static int SendPvPRankInfo(int Page, bool bShowMsg)
		{
			// Return codes: 1 page out of range, 4 season over, 2 page already requested in this
			// window, 3 request sent. The range matches the five flags.
			if (Page >= 5 || Page < 0)
			{
				return 1;       // 더이상 페이지가 없습니다.
			}

			var info = IManager<UserManager>.Instance.GetInformation();

			System.DateTime sys = SynchronizationTime.GetSysDate();
			System.TimeSpan remain = info.SeasonPvPEndTime - sys;

			// The season check comes before the flag check, so after the season ends even a page
			// that was already requested returns 4.
			if (remain.Ticks <= 0)
			{
				return 4;       // 시간이 끝났습니다
			}

			if (mRefreshFlag[Page] == false)
			{
				return 2;       // 잘못된 페이지입니다.
			}


			Share.Packet.CtoS.PvPTopRanking pvp = new Share.Packet.CtoS.PvPTopRanking();
			// Example: page 1 requests ranks 51 to 100.
			pvp.startRank = (Page * mPageShowRankValue) + 1;
			pvp.endRank = (Page + 1) * mPageShowRankValue;
			TORROVEL.SingleMonoBehaviour<Network.Http>.Instance.Send(pvp);
			// One timer is shared by all pages, so requesting any page pushes back the two-minute
			// reset for every page.
			mCurPvPRakInfoRefreshTime = 0.0f;
			mRefreshFlag[Page] = false;
			return 3;       // 찾는 중
		}

		//PVP 상대방 정보. 최신정보 갱신
		public static int SendFriendInfo()
		{
			Game.User.Information information = IManager<UserManager>.Instance.Get<Game.User.Information>();

			System.DateTime sys = SynchronizationTime.GetSysDate();
			System.TimeSpan remain = information.SeasonPvPEndTime - sys;

			// Return codes: 1 season over, 2 a request was already made in this window, 3 request
			// sent.
			if (remain.Ticks <= 0)
			{
				return 1;   // 시간이 끝났음
			}

			if ( mPvPFriendRankRefreshFlag == false)
			{
				return 2;   // 찾는 중
			}

			TORROVEL.SingleMonoBehaviour<Network.Http>.Instance.Send(new Share.Packet.CtoS.FriendGetList());

			mPvPFriendRankRefreshFlag = false;

			return 3;   // 찾는 중
		}

		//MyPVP 정보(우측 하단)
		public static bool SendMyPvPRankInfo()
		{
			// Returns false while the last request is still within its one-minute window.
			if (mMyPvPRankRefreshFlag == false)
			{
				return false;   // 찾는 중
			}

			Share.Packet.CtoS.PvPMyRanking pvp = new Share.Packet.CtoS.PvPMyRanking();
			TORROVEL.SingleMonoBehaviour<Network.Http>.Instance.Send(pvp);
			mCurMyPvPRakInfoRefreshTime = 0.0f;

			mMyPvPRankRefreshFlag = false;

			return true;
		}

		public static void PvPRefreshFlagClear()
		{
			for (int i = 0; i < 5; ++i)
			{
				mRefreshFlag[i] = true;
			}
		}

		public static int GetUserPvPRank(int AccountID)
		{
			// Looks in the top ranking list first and then in the player's own list; 0 means the
			// account is in neither list.
			RankingInfo pvpInfo = mRankingList.Find(l => l.AccountID == AccountID);
			if (  pvpInfo != null )
			{
				return pvpInfo.PvpRank;
			}
			else
			{
				pvpInfo = mMyRankingList.Find(l => l.AccountID == AccountID);

				if (pvpInfo != null)
				{
					return pvpInfo.PvpRank;
				}
				else
				{
					return 0;   // 랭크에 없음
				}
			}
		}

		public static void AddMyRankInfo(RankingInfo info)
		{
			// Matches on rank, not on account, so a new entry takes the place of whoever held that
			// rank. New entries go to the end of the list, so the list is not kept sorted.
			var rank = mMyRankingList.Find(l => l.PvpRank == info.PvpRank);
			if (rank != null)
			{
				mMyRankingList.Remove(rank);
			}
			mMyRankingList.Add(info);
		}

		public static void AddRankInfo(RankingInfo info)
		{	
			var rank = mRankingList.Find(l => l.PvpRank == info.PvpRank);
			if (rank != null)
			{
				mRankingList.Remove(rank);
			}

			mRankingList.Add(info);
		}

		public static void ClearMyRankInfo()
		{
			mMyRankingList.Clear();
		}


		public override void OnBegin() { }
		public override void OnUpdate()
		{
			mCurPvPRakInfoRefreshTime += Time.deltaTime;
			// Every ranking page can be requested again at the same moment, two minutes after the
			// last page request.
			if (mCurPvPRakInfoRefreshTime >= 2.0f * 60.0f )  // 2분마다 갱신
			{
				mCurPvPRakInfoRefreshTime = 0.0f;
				PvPRefreshFlagClear();
			}


			mCurMyPvPRakInfoRefreshTime += Time.deltaTime;
			if (mCurMyPvPRakInfoRefreshTime >= 1.0f * 60.0f)  // 1분마다 갱신
			{
				mCurMyPvPRakInfoRefreshTime = 0.0f;
				mMyPvPRankRefreshFlag = true;
			}

			mCurPvPFriendRankInfoRefreshTime += Time.deltaTime;
			if (mCurPvPFriendRankInfoRefreshTime >= 1.0f * 60.0f)  // 1분마다 갱신
			{
				mCurPvPFriendRankInfoRefreshTime = 0.0f;
				mPvPFriendRankRefreshFlag = true;
			}
		}
		public override void OnEnd() { }
	}

}
