/*
 * Transition object for the battle state; it adds nothing to its base.
 */
namespace Game
{
    class GameState_BattleTrans:GameStateTrans
    {
        public GameState_BattleTrans()
        {
        }
    }
}
