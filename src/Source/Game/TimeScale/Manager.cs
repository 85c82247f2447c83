/*
 * Declares no members beyond what IManager<Manager> supplies.
 */
using Game;
using Game.UI;
namespace Game.TimeScale
{
    public class Manager : IManager<Manager>
    {
    }
}
