using System.Runtime.CompilerServices;

// The standalone code service (010) derives its test code from the internal TestCodeBase and names the code
// model's internal ProjectLanguage and CodeGenerator.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.CodeGeneration")]

// The remote recorder (011) loads the IDE's packages through the internal ITestStudioPkg.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.RemoteRecorder")]

// The execution engine's tests build tests in memory from the internal intrinsic steps.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.Execution.Tests")]

// The code service's tests (010) hand it a coded step (the internal CodedStepDescriptor) whose code was edited.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.CodeGeneration.Tests")]

// The tests of ArtOfTest.WebAii.Design build the intrinsic steps (internal classes: navigate, set text,
// click, ...) to check their rules and to write the command-line runner's example tests.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.Tests")]

// The WPF package's tests reach its recorder as the package's Record command does, through the internal recorders'
// controller.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Wpf.Tests")]

// The tests of the web-control translators load them through the internal Loader, as the runner does.
[assembly: InternalsVisibleTo("Telerik.WebAii.Design.Translators.Html.Tests")]

// The tests of the XAML controls' translators load them through the internal Loader and generate their steps'
// code in the language they set (CodeGenLang).
[assembly: InternalsVisibleTo("Telerik.WebAii.Design.Translators.Xaml.Tests")]

// The scheduling service (088) opens its WCF channels through the communicator's internal InitializeTemp and
// Dispose.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Scheduling.WindowsService")]

// The scheduling client (083) serves the service's runner controller through the internal RemoteRunner.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Scheduling.Client")]

// The standalone IDE (078) logs through the internal LogEntriesList, names the code model's internal ProjectLanguage
// (export to a Visual Studio project), the internal package contract ITestStudioPkg and the data pane.
[assembly: InternalsVisibleTo("Telerik.TestStudio")]

// The results viewer program (082) shows its result files in the viewer through the internal members its host control
// calls (the selected run, opening it, the calendar, the test results pane's state) and reads them as RunResultNodes.
[assembly: InternalsVisibleTo("Telerik.TestStudio.ResultsViewer")]

// The IDE's packages for web (091) and WPF (092) recording implement the internal package contract ITestStudioPkg and
// the recorder's internal surfaces, tool bar and highlight contracts.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Web")]
[assembly: InternalsVisibleTo("Telerik.TestStudio.Wpf")]

// The older IDE's package (012) logs through the internal Utils; its files implement the internal IWebAiiTest,
// ITestEditorControl and IDevToolbar and call the internal elements code generator.
[assembly: InternalsVisibleTo("ArtOfTest.WebAiiVSIP")]

// The older IDE's package's tests build the test they run through its test adapter from the internal intrinsic steps,
// and give the open project an element through its descriptor's internal branch, as the recorder does.
[assembly: InternalsVisibleTo("ArtOfTest.WebAiiVSIP.Tests")]
