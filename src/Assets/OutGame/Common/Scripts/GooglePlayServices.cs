/*
 * Routes the game's leaderboard and achievement actions to Google Play Games, but only while the
 * saved login type is Google and the local social user is authenticated, as IsGoogle checks at the
 * start of each public action. CheckGoogleAchieveCondition maps a game counter and its achievement
 * type onto a fixed table of thresholds and achievement IDs. That table is built on the first
 * check into a static list that lives for the whole process. Each threshold the counter has
 * reached goes to IncrementAchievement, which unlocks and increments it on the platform without
 * looking at the result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Share;
using Share.Const;

public class GooglePlayServices
{
	/// <summary>
	/// Threshold table shared by all callers; it stays empty until the first
	/// CheckGoogleAchieveCondition call fills it, and nothing removes entries afterwards.
	/// </summary>
	private static List<GoogleAchievementData> m_GoogleAchievementDataList = new List<GoogleAchievementData>();

	/// <summary>
	/// Every other member is static, so an instance carries no state.
	/// </summary>
	public GooglePlayServices ()
	{
	}

	// 리더보드 출력
	public static void ShowLeaderBoard()
	{
		// When the check fails the call does nothing and no UI opens.
		if ( IsGoogle() == true )
		{
			Social.ShowLeaderboardUI();
		}
	}

	// 숙제 보드 출력
	public static void ShowAchievementBoard()
	{
		if ( IsGoogle() == true )
		{
			Social.ShowAchievementsUI();
		}
	}

	// 숙제 오픈
	public static void IncrementAchievement( string achievementID, int achievementValue )
	{
		if ( IsGoogle() == true )
		{
			// Reports full progress, so the achievement is unlocked outright whatever
			// achievementValue is; the empty callback means the outcome is not checked.
			Social.ReportProgress( achievementID, 100.0f, (bool success) => 
			{
			} );

			// Also adds achievementValue steps through the Play Games plugin;
			// CheckGoogleAchieveCondition always passes 1 here.
			PlayGamesPlatform.Instance.IncrementAchievement( achievementID, achievementValue, (bool success) => 
			{
			} );
		}
	}

	// 리더보드 점수 출력
	public static void ReportScore( string rankID, int rankValue )
	{
		if ( IsGoogle() == true )
		{
			// The int score widens to the long score parameter and rankID names the leaderboard;
			// the outcome is ignored.
			Social.ReportScore( rankValue, rankID, (bool success) => 
			{
			});
		}
	}

	// 구글 로그인 여부
	public static bool IsGoogle()
	{
		// The account type comes from saved data, defaulting to 0 when nothing was stored, and is
		// cast to the login enum.
		Const_Login.E_LoginType loginType = (Const_Login.E_LoginType)SaveData.Instance.GetInt( Game.Network.LoginPacket.ACCOUNT_TYPE, 0 );
		// Both must hold: a Google account type alone is not enough if the social user is not
		// signed in.
		if ( loginType == Const_Login.E_LoginType.GOOGLE && Social.localUser.authenticated == true )
		{
			return true;
		}

		return false;
	}

	public static void CheckGoogleAchieveCondition( int nCount, Share.Const.E_AchieveType type )
	{
		// An empty list means the table has not been built yet, so the first check fills it before
		// the loop.
		if ( m_GoogleAchievementDataList.Count == 0 )
		{
			InitGoogleAchievementData();
		}

		foreach( GoogleAchievementData data in m_GoogleAchievementDataList )
		{
			if ( type != data.m_Type )
			{
				continue;
			}

			// The comparison is inclusive and every entry is tested on its own, so each threshold
			// at or below the count fires, not just the highest. For example, a RANK_UP count of
			// 22 matches the 10, 15 and 20 entries and makes three calls; a later call with the
			// same count reports those three again.
			if ( data.m_Value <= nCount )
			{
				GooglePlayServices.IncrementAchievement( data.m_GoogleAchievementString, 1 );
			}
		}
	}

	private static void InitGoogleAchievementData()
	{
		// Each entry pairs an achievement type with the counter value it needs and the ID string
		// sent to the platform; RANK_UP runs from 10 to 125 in steps of 5, giving 24 entries.
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 10, "ACHIEVEMENT_ID_RANK_UP_10" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 15, "ACHIEVEMENT_ID_RANK_UP_15" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 20, "ACHIEVEMENT_ID_RANK_UP_20" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 25, "ACHIEVEMENT_ID_RANK_UP_25" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 30, "ACHIEVEMENT_ID_RANK_UP_30" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 35, "ACHIEVEMENT_ID_RANK_UP_35" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 40, "ACHIEVEMENT_ID_RANK_UP_40" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 45, "ACHIEVEMENT_ID_RANK_UP_45" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 50, "ACHIEVEMENT_ID_RANK_UP_50" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 55, "ACHIEVEMENT_ID_RANK_UP_55" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 60, "ACHIEVEMENT_ID_RANK_UP_60" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 65, "ACHIEVEMENT_ID_RANK_UP_65" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 70, "ACHIEVEMENT_ID_RANK_UP_70" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 75, "ACHIEVEMENT_ID_RANK_UP_75" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 80, "ACHIEVEMENT_ID_RANK_UP_80" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 85, "ACHIEVEMENT_ID_RANK_UP_85" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 90, "ACHIEVEMENT_ID_RANK_UP_90" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 95, "ACHIEVEMENT_ID_RANK_UP_95" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 100,"ACHIEVEMENT_ID_RANK_UP_100" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 105,"ACHIEVEMENT_ID_RANK_UP_105" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 110,"ACHIEVEMENT_ID_RANK_UP_110" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 115,"ACHIEVEMENT_ID_RANK_UP_115" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 120,"ACHIEVEMENT_ID_RANK_UP_120" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.RANK_UP, 125,"ACHIEVEMENT_ID_RANK_UP_125" ) );

		// Gold thresholds grow unevenly, from 10000 up to 1000000 in five entries.
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_GOLD, 10000, "ACHIEVEMENT_ID_TAKE_GOLD_10000" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_GOLD, 50000, "ACHIEVEMENT_ID_TAKE_GOLD_50000" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_GOLD, 100000, "ACHIEVEMENT_ID_TAKE_GOLD_100000" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_GOLD, 500000, "ACHIEVEMENT_ID_TAKE_GOLD_500000" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_GOLD, 1000000, "ACHIEVEMENT_ID_TAKE_GOLD_1000000" ) );

		// Six TAKE_DRADEREX entries, from 10 up to 300.
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_DRADEREX, 10, "ACHIEVEMENT_ID_TAKE_DRADEREX_10" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_DRADEREX, 50, "ACHIEVEMENT_ID_TAKE_DRADEREX_50" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_DRADEREX, 100, "ACHIEVEMENT_ID_TAKE_DRADEREX_100" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_DRADEREX, 150, "ACHIEVEMENT_ID_TAKE_DRADEREX_150" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_DRADEREX, 200, "ACHIEVEMENT_ID_TAKE_DRADEREX_200" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.TAKE_DRADEREX, 300, "ACHIEVEMENT_ID_TAKE_DRADEREX_300" ) );

		// Five friend-registration entries, from 10 to 50 in steps of 10; a type absent from this
		// table never matches and so never reports anything.
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.FRIEND_REGIST_COUNT, 10, "ACHIEVEMENT_ID_FRIEND_REGIST_10" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.FRIEND_REGIST_COUNT, 20, "ACHIEVEMENT_ID_FRIEND_REGIST_20" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.FRIEND_REGIST_COUNT, 30, "ACHIEVEMENT_ID_FRIEND_REGIST_30" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.FRIEND_REGIST_COUNT, 40, "ACHIEVEMENT_ID_FRIEND_REGIST_40" ) );
		m_GoogleAchievementDataList.Add( new GoogleAchievementData( E_AchieveType.FRIEND_REGIST_COUNT, 50, "ACHIEVEMENT_ID_FRIEND_REGIST_50" ) );
	}
}
