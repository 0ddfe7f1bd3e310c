using System.Runtime.CompilerServices;

// The proxy's tests start AOTHttpProxy in their own process and subscribe to its internal events.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.HttpProxy.Tests")]
