/*
 * Declares GameState_ResultTrans, a GameStateTrans subclass whose only member is an empty
 * constructor.
 */
namespace Game
{
    class GameState_ResultTrans:GameStateTrans
    {
        public GameState_ResultTrans()
        {
        }
    }
}
