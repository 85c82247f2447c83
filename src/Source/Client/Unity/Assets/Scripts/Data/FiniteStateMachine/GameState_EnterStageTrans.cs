/*
 * Transition object for the wave entry state; it adds nothing to its base.
 */
namespace Game
{
    class GameState_EnterStageTrans:GameStateTrans
    {
        public GameState_EnterStageTrans()
        {
        }
    }
}
