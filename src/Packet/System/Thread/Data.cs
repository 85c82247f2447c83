/*
 * Wraps an Action as a coroutine: the action runs on the first MoveNext, then the enumerator
 * yields null once and ends.
 */
using System;
using System.Collections;

namespace Game.Thread
{
    public class Data
    {
        private Action m_function = null;

        public Data(Action function)
        {
            m_function = function;
        }

        public IEnumerator Process()
        {
            m_function();

            yield return null;
        }
    }
}
