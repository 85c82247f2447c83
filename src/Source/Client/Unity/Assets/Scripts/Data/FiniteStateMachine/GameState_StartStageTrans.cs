/*
 * Declares GameState_StartStageTrans, a GameStateTrans subclass with only an empty constructor.
 */
namespace Game
{
    class GameState_StartStageTrans:GameStateTrans
    {
        public GameState_StartStageTrans()
        {
        }
    }
}
