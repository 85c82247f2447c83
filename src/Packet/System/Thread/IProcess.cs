/*
 * Base for coroutine work: Process hands back OnProcess, whose default yields null once, and
 * subclasses override OnProcess.
 */
using System.Collections;

namespace Game.Thread
{
    public class IProcess
    {
        public IEnumerator Process()
        {
            return OnProcess();
        }

        public virtual IEnumerator OnProcess()
        {
            yield return null;
        }
    }
}
