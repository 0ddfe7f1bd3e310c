using System.Linq;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// The interface for the client side service.
    /// </summary>
    public interface IClientProcessor
    {
        /// <summary>
        /// Used by the testing app to communicate with the client agent.
        /// </summary>
        /// <param name="command">The command to execute for testing.</param>
        /// <returns>A string response from the agent.</returns>
        string ProcessCommand(string command);

        /// <summary>
        /// gets the status of the communication between the client and the servic
        /// </summary>
        string TestConnection
        { get; }
    }
}
