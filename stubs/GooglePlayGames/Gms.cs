// Stand-in for the Google Play services bindings that ship with the Play Games plug-in (Com.Google.Android.Gms.Common.Api,
// Com.Google.Android.Gms.Games.Stats): the API client, pending results and a player's stats, as the game's Stats interface names them.
using System;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result { }

    /// <summary>A connection to Google Play services; none is connected on this device.</summary>
    public class GoogleApiClient { }

    /// <summary>The answer to a call, given when it is known.</summary>
    public class PendingResult<R> where R : Result
    {
        readonly R result;
        public PendingResult(R result) { this.result = result; }
        public R await() { return result; }
        public void setResultCallback(Action<R> callback) { callback?.Invoke(result); }
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    using Com.Google.Android.Gms.Common.Api;

    public interface PlayerStats { }

    public class Stats_LoadPlayerStatsResultObject : Result
    {
        readonly PlayerStats stats;
        public Stats_LoadPlayerStatsResultObject(PlayerStats stats) { this.stats = stats; }
        public PlayerStats getPlayerStats() { return stats; }
    }
}
