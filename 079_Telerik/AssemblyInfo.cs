using System.Runtime.CompilerServices;

// The designer (ArtOfTest.WebAii.Design) calls the internal MetricsMap.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design")]
[assembly: InternalsVisibleTo("Telerik.TestStudio.Analytics.Tests")]
