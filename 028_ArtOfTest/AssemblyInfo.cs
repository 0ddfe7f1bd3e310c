using System.Runtime.CompilerServices;

// The WPF package's recording window (Telerik.TestStudio.Wpf's RecordingWindow) records inside the application's
// process through this agent's client services.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Wpf")]
