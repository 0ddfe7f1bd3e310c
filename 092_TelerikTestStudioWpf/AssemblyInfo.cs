using System.Runtime.CompilerServices;

// The design tests run 009's recorders' controller against the package's WPF recorder, which is internal.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.Tests")]
