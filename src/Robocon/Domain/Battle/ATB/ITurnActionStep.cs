/*
 * Execute returns an IEnumerator, so a step can run incrementally, for example as a coroutine.
 */
using System.Collections;

namespace BridaFen.Robocon.Domain.Battle.ATB
{

    public interface ITurnActionStep
    {

        IEnumerator Execute(IBattleSimulation simulation);
    }
}
