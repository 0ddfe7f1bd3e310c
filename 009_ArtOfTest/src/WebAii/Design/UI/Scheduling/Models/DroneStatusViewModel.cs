/*
 * Wraps one DroneStatus snapshot and a map of running tests so a machine's state can be bound for
 * display. Assigning DroneStatus replaces the snapshot and raises notifications for the values
 * listed in its setter; OS, Is64Bit, HostAddress, NumberLogicalCores and MachineName are not
 * re-notified. RunningTests is filled only from the constructor's dictionary, so a later snapshot
 * raises its notification without changing its contents.
 */
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.Models
{
    public class DroneStatusViewModel : ViewModelBase
    {
        private DroneStatus droneStatus;

        /// <summary>
        /// A null runningTests leaves RunningTests as an empty collection.
        /// </summary>
        public DroneStatusViewModel(DroneStatus status, Dictionary<string, TestExecutionStatus> runningTests)
        {
            droneStatus = status;
            RunningTests = new ObservableCollection<KeyValuePair<string, TestExecutionStatus>>();

            if (runningTests != null)
            {
                RunningTests.AddRange(runningTests);
            }
        }

        public string OS
        {
            get
            {
                return droneStatus.OperatingSystem;
            }
        }

        public bool Is64Bit
        {
            get
            {
                return droneStatus.Details.Is64Bit;
            }
        }

        public Uri HostAddress
        {
            get
            {
                return droneStatus.HostAddress;
            }
        }

        public int NumberLogicalCores
        {
            get
            {
                return droneStatus.Details.NumberLogicalCores;
            }
        }

        public int ActiveProcessCount
        {
            get
            {
                return droneStatus.RunningProcesses;
            }
        }

        public MachineState Status
        {
            get
            {
                return droneStatus.State;
            }
        }

        public ConnectionState ConnectionState
        {
            // Details reported by a machine that is not Alive are not trusted, so the connection
            // state is shown as Unknown.
            get
            {
                if (!IsAlive)
                {
                    // If the machine state is not Alive, the connection is not established
                    return ConnectionState.Unknown;
                }

                return droneStatus.Details.ConnectionState;
            }
        }

        /// <summary>
        /// ConnectionState depends on this, and the DroneStatus setter notifies both.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                return (Status == MachineState.Alive);
            }
        }

        public string MachineName
        {
            get
            {
                return droneStatus.Details.MachineName;
            }
        }

        /// <summary>
        /// Converts a 0 to 100 percentage into a fraction; for example, 45 becomes 0.45.
        /// </summary>
        public double CurrentCPU
        {
            get
            {
                return (double)droneStatus.Details.CurrentCPUPercentage / 100.00;
            }
        }

        public double CurrentRAM
        {
            get
            {

                return droneStatus.Details.CurrentRamMB;
            }
        }

        /// <summary>
        /// Divides the current RAM by the total RAM from the same snapshot and formats the result
        /// with the "P" specifier, which multiplies by 100 and applies the current culture's
        /// percent format.
        /// </summary>
        public string RAMUsedPercentage
        {
            get
            {
                return (droneStatus.Details.CurrentRamMB / droneStatus.Details.RamMB).ToString("P");
            }
        }

        public bool IsDialogMatchAsemblyUpdateAvailable
        {
            get
            {
                return droneStatus.Details.IsDialogMatchAsemblyUpdateAvailable;
            }
        }

        /// <summary>
        /// All listed notifications refer to the new snapshot, since every computed property reads
        /// droneStatus on each call.
        /// </summary>
        public DroneStatus DroneStatus
        {
            get
            {
                return droneStatus;
            }

            set
            {
                droneStatus = value;
                OnPropertyChanged(nameof(CurrentCPU));
                OnPropertyChanged(nameof(CurrentRAM));
                OnPropertyChanged(nameof(RAMUsedPercentage));
                OnPropertyChanged(nameof(ActiveProcessCount));
                OnPropertyChanged(nameof(Status));
                OnPropertyChanged(nameof(IsAlive));
                OnPropertyChanged(nameof(ConnectionState));
                OnPropertyChanged(nameof(RunningTests));
                OnPropertyChanged(nameof(InstalledBrowsers));
                OnPropertyChanged(nameof(IsDialogMatchAsemblyUpdateAvailable));
            }
        }

        /// <summary>
        /// The setter writes into the current snapshot's Details, so the next DroneStatus
        /// assignment replaces this value with the new snapshot's browsers.
        /// </summary>
        public IEnumerable<BrowserInformationTransport> InstalledBrowsers
        {
            get
            {
                return droneStatus.Details.InstalledBrowsers;
            }
            set
            {
                droneStatus.Details.InstalledBrowsers = value;
                this.OnPropertyChanged(() => this.InstalledBrowsers);
            }
        }

        /// <summary>
        /// The private setter means only the constructor populates this collection.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, TestExecutionStatus>> RunningTests
        {
            get; private set;
        }
    }
}
