using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ArtOfTest.Licensing.Tests")]
