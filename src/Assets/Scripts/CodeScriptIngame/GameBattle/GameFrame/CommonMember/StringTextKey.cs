/*
 * Numeric ids for text lookups, numbered consecutively from 40001 to 40014. They cover team,
 * evolution, level-up, friend request and Wi-Fi messages.
 */
namespace Game
{
    public class StringTextKey
    {
        /// <summary>
        /// Each id in this list is distinct, and the next unused number in this run is 40015.
        /// </summary>
        public const int TeamNoLeader                = 40001;
        public const int TeamCostLack                = 40002;
        public const int TeamNotTwoDraderex           = 40003;
        public const int EvolutionNoLevel            = 40004;
        public const int EvolutionNoMaterial         = 40005;
        public const int TeamNoLeaderEmpty           = 40006;
        public const int EvolutionMax                = 40007;
        public const int LevelUp                     = 40008;
        public const int FriendRequestCancel         = 40009;
        public const int FriendNotFind               = 40010;
        public const int FriendRequestComplete       = 40011;
        public const int FriendCancelRequestFail     = 40012;
        public const int WifiNoContinue              = 40013;
        public const int EvolutionDraderexContinue    = 40014;
    }
}
