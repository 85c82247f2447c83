/*
 * Declares an empty transition type deriving from GameStateTrans, adding nothing.
 */
namespace Game
{
    class GameState_ExitTrans:GameStateTrans
    {
        public GameState_ExitTrans()
        {
        }
    }
}
