// Stand-in for the Hive SDK's namespace: one file of the game names it with `using Hive;` and calls nothing from it.
namespace Hive
{
    /// <summary>The SDK's namespace holds at least this, so that `using Hive;` resolves; nothing in the game calls it.</summary>
    internal static class HiveSdk
    {
    }
}
