using System;
using ArtOfTest.WebAii.Design.Execution.Scheduling;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The host's view of the scheduling server (StandaloneHost.SchedulingManager): whether the communicator's channel to
    /// the server is open, and a change of that state as the communicator connects or finds the server down.
    /// </summary>
    public class SchedulingManager
    {
        public SchedulingManager()
        {
            Communicator.Connected += (sender, e) => OnConnectionStateChanged();
            Communicator.ServerDown += (sender, e) => OnConnectionStateChanged();
        }

        /// <summary>
        /// Raised when the channel to the scheduling server opens or the server goes down.
        /// </summary>
        public event Action ConnectionStateChanged;

        public bool IsConnectedToServer
        {
            get { return Communicator.IsSchedulingServiceChannelOpen; }
        }

        private void OnConnectionStateChanged()
        {
            ConnectionStateChanged?.Invoke();
        }
    }
}
