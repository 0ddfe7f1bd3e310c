using System.Runtime.CompilerServices;

// The tests read code-behind files into the internal StandaloneParsedCodedStep.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.CodeGeneration.Tests")]
