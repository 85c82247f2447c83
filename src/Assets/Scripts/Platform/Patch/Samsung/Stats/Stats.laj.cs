using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Stats.<br />
	/// <br />
	/// Defines the contract for the API that interacts
	/// with player stats.
	/// 
	/// </summary>
	public interface Stats
	{
		/// <summary>
		/// Get Player's stats.
		/// 
		/// </summary>
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1,bool arg_bool_2);
	}
	
	public interface Stats_LoadPlayerStatsResult : Result
	{
		/// <summary>
		/// Get Player's stats.
		/// 
		/// </summary>
		PlayerStats getPlayerStats();
	}
}
