using System.Threading.Tasks;
using Telerik.TestStudio.Shared.Communication.Interfaces;

namespace ArtOfTest.WebAii.Design.Execution.LocalExecution.Interfaces
{
    /// <summary>
    /// Represents the scheduling server for local execution.
    /// </summary>
    public interface ISchedulingServer
    {
        /// <summary>
        /// Asynchronous; returns the communication layer used to talk to the scheduling server once
        /// connected.
        /// </summary>
        Task<IExecutionManagerCommunicationLayer> ConnectToSchedulingServerAsync();

        /// <summary>
        /// Lets callers check for pending or active jobs before stopping or changing the server.
        /// </summary>
        Task<bool> HasScheduledOrRunningJobsAsync();
    }
}
