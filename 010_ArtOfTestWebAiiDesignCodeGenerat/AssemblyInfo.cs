using System.Runtime.CompilerServices;

// The tests read code-behind files into the internal StandaloneParsedCodedStep.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.CodeGeneration.Tests")]

// The older IDE's package writes a test's new code-behind file from the code-behind template (TestCode.GetCodeTemplate).
[assembly: InternalsVisibleTo("ArtOfTest.WebAiiVSIP")]
