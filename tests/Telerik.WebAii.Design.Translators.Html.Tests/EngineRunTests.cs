using System;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.SocialShare;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A test whose step is a translator's verification, read back from its file after the translators were
    /// loaded, runs through the execution engine as the command-line runner hands it over (ExecuteTestCommand,
    /// manual execution), in headless Chromium.
    /// </summary>
    [Collection("Chromium")]
    public class EngineRunTests
    {
        private readonly TranslatorsFixture _fixture;

        public EngineRunTests(TranslatorsFixture fixture)
        {
            _fixture = fixture;
        }

        [Theory]
        [InlineData(3, ResultType.Pass)]
        [InlineData(5, ResultType.Fail)]
        public void A_translator_verification_step_read_from_its_file_passes_or_fails_in_the_engine(int expected, ResultType result)
        {
            Test test = _fixture.SocialShareTests[expected];
            Assert.IsType<SocialShareMainButtonsCountDescriptor>(((AutomationStep)test.Steps[1]).AutoStep);
            test.Project = new Project(_fixture.ProjectFolder) { UserSettings = new UserSettings() };

            ExecuteTestCommand command = new ExecuteTestCommand(test, TranslatorsFixture.RunSettings(), new DesignTimeExecutionParams(),
                Path.Combine(_fixture.ProjectFolder, "bin"), _fixture.ProjectFolder, ExecutionType.ManualExecution, Guid.Empty, Guid.Empty,
                IntPtr.Zero, new DebuggerOptions(), wasHtmlFile: false, vsOptions: null);

            TestResult run = ExecutionEngine.ExecuteTest(command).TestResult;

            Assert.Equal(result, run.Result);
            Assert.Equal(new[] { ResultType.Pass, result }, run.StepResults.Select(step => step.ResultType).ToArray());
        }
    }
}
