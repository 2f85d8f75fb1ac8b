/*
 * Contract with a synchronous and an asynchronous action, each taking a list of string parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarmeNix.ServerMessages
{
    public interface ServerResult
    {
        void DoAction(List<string> ProcessParameters);
        Task DoActionAsync(List<string> ProcessParameters);

    }
}
