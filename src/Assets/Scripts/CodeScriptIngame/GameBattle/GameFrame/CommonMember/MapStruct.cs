/*
 * Pairs an option code with two integer values and carries no logic.
 */
namespace Game
{
    public class OptionCode
    {
        public E_OptionCode Code;
        public int Value01;
        public int Value02;
    }
}
