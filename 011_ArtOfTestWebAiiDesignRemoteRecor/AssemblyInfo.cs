using System.Runtime.CompilerServices;

// The tests drive the WPF recorder's host callbacks (WpfRemoteRecorder is internal).
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.RemoteRecorder.Tests")]
