using System.Runtime.CompilerServices;

// The tests of ArtOfTest.WebAii.Design build the intrinsic steps (internal classes: navigate, set text,
// click, ...) to check their rules and to write the command-line runner's example tests.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.Tests")]
