using System.Runtime.CompilerServices;

// The design WPF recorder (ArtOfTest.WebAii.Design.RemoteRecorder, WpfRemoteRecorder), loaded into the application next
// to this agent, takes its window's watcher (TechSpecific) from the agent's connections (WpfCommunicationEntryPoint.Comms).
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.RemoteRecorder")]
// The WPF package's recording window (Telerik.TestStudio.Wpf's RecordingWindow) records inside the application's
// process through this agent's client services.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Wpf")]
