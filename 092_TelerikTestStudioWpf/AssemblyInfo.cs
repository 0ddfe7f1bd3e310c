using System.Runtime.CompilerServices;

// The package's tests run 009's recorders' controller against its WPF recorder, which is internal.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Wpf.Tests")]
