using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.UI.Scheduling.Models;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels
{
    /// <summary>
    /// The detail of one execution server (declared nowhere, written from its view ExecutionServerDetail): the
    /// server's status as the execution status view polls it, and the server's logging state its logging control
    /// shows. It follows the server's status until it is disposed.
    /// </summary>
    public class ExecutionServerDetailViewModel : ExecutionServerLoggingStatusViewModel, IDisposable
    {
        private DroneStatusViewModel drone;

        public ExecutionServerDetailViewModel(DroneStatusViewModel droneStatus)
        {
            drone = droneStatus;
            if (drone != null)
            {
                drone.PropertyChanged += Drone_PropertyChanged;
            }
        }

        public DroneStatusViewModel Drone
        {
            get { return drone; }
        }

        private void Drone_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Drone");
        }

        /// <summary>
        /// Can run more than once (the view disposes it on Back and when its window closes).
        /// </summary>
        public void Dispose()
        {
            if (drone != null)
            {
                drone.PropertyChanged -= Drone_PropertyChanged;
                drone = null;
            }
        }
    }
}
