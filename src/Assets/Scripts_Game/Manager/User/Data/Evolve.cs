/*
 * Declares an empty internal class CollectEvoInfo that holds no data or behavior.
 */
namespace Assets.Scripts_Game.Manager.User.Data
{
    class CollectEvoInfo
    {

    }
}
