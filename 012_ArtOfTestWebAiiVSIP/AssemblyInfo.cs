using System.Runtime.CompilerServices;

// The package's tests read and write the test type's internal run configuration (WebAiiTestRunConfig).
[assembly: InternalsVisibleTo("ArtOfTest.WebAiiVSIP.Tests")]
