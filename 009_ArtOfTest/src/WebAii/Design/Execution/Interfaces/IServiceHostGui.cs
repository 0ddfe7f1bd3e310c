using ArtOfTest.WebAii.Design.Execution.Scheduling;

namespace ArtOfTest.WebAii.Design.Execution.Interfaces
{
    /// <summary>
    /// Abstracts the necessary functions for a GUI to control
    /// a ServiceHost. 
    /// </summary>
    internal interface IServiceHostGui
    {
        /// <summary>
        /// Initializes all servers with the given machine data configuration and starts them.
        /// </summary>
        /// <returns>True if initialization was done</returns>
        bool Start();

        /// <summary>
        /// Stops and cleans up all servers.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Displays a GUI or console message to the user that we are running.
        /// </summary>
        void DisplayRunningMessage();
    }

}
