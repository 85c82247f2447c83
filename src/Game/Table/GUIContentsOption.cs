/*
 * Declares the Option class with one constant, CELL, equal to 3.
 */
using Game.Message;
using Game.Table;
using Game.OptionSystem;
using Norrovia;
using Norrovia.Runtime;

namespace Game
{
    namespace Table
    {
        public class Option
        {
            public const int CELL = 3;
        }
    }
}
