using System.Collections.Generic;
using ArtOfTest.WebAii.Design.UI.Scheduling.Models;
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels;
using Telerik.TestStudio.Shared.Communication.Transports;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The scheduling status views' models: an execution server's status as the execution status view shows it
    /// (DroneStatusViewModel) and the server's detail (ExecutionServerDetailViewModel), which follows it.
    /// </summary>
    public class SchedulingStatusTests
    {
        private static DroneStatus Drone(MachineState state)
        {
            return new DroneStatus
            {
                State = state,
                Details = new MachineDetail { MachineName = "machine-a", ConnectionState = ConnectionState.Connected },
            };
        }

        [Fact]
        public void A_server_shows_the_tests_it_runs_by_test_list()
        {
            var running = new Dictionary<string, TestExecutionStatus> { { "Nightly", new TestExecutionStatus { IsRunning = true } } };

            var model = new DroneStatusViewModel(Drone(MachineState.Alive), running);

            Assert.Equal("machine-a", model.MachineName);
            Assert.Equal("Nightly", Assert.Single(model.RunningTests).Key);
        }

        [Theory]
        [InlineData(MachineState.Alive, ConnectionState.Connected)]
        [InlineData(MachineState.Busy, ConnectionState.Unknown)]
        [InlineData(MachineState.Dead, ConnectionState.Unknown)]
        public void Only_an_alive_server_reports_its_connection(MachineState state, ConnectionState expected)
        {
            var model = new DroneStatusViewModel(Drone(state), null);

            Assert.Equal(state == MachineState.Alive, model.IsAlive);
            Assert.Equal(expected, model.ConnectionState);
        }

        [Fact]
        public void The_detail_follows_the_server_until_it_is_disposed()
        {
            var drone = new DroneStatusViewModel(Drone(MachineState.Alive), null);
            var detail = new ExecutionServerDetailViewModel(drone);
            var changes = new List<string>();
            detail.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            drone.DroneStatus = Drone(MachineState.Dead);
            int whileFollowing = changes.Count;
            detail.Dispose();
            detail.Dispose();
            drone.DroneStatus = Drone(MachineState.Alive);

            Assert.True(whileFollowing > 0);
            Assert.Equal(whileFollowing, changes.Count);
            Assert.Null(detail.Drone);
        }
    }
}
