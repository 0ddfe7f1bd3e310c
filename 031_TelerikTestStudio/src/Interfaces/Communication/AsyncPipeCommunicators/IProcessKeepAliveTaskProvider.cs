/*
 * Exposes a Boolean keep-alive task and a method that completes it.
 */
using System.Threading.Tasks;

namespace Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators
{
    public interface IProcessKeepAliveTaskProvider
    {
        Task<bool> KeepAliveTask { get; }

        void CompleteKeepAliveTask();
    }
}
