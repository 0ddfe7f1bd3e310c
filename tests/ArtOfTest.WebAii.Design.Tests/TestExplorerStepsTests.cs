using System;
using System.Drawing;
using System.IO;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// What the test explorer's step commands rest on without a window: the host's recording of steps into the active
    /// test, the copy of a step that paste and convert take, the rule of a test added as a step, and the captured state
    /// that a recapture lets go of.
    /// </summary>
    public class TestExplorerStepsTests
    {
        // Job: the explorer's add comment, manual step and dialog handler commands record their step through the host;
        // with the test open but no step list showing it, the steps join the end of the test in order, owned by it.
        [Fact]
        public void Steps_recorded_through_the_host_join_the_active_test_in_order()
        {
            var test = new Test("Login", "Login.tstest");
            var host = new Orchestrator { ActiveTest = test };

            host.RecordDescriptorsInProject(new CommentActionDescriptor("open the login page"), new AlertDialogHandlerDescriptor());
            host.AddManualStep("check the greeting");

            Assert.Equal(3, test.Steps.Count);
            Assert.Equal("open the login page", ((CommentActionDescriptor)test.Steps[0].AutoStep).Comment);
            Assert.IsType<AlertDialogHandlerDescriptor>(test.Steps[1].AutoStep);
            Assert.IsType<ManualStepActionDescriptor>(test.Steps[2].AutoStep);
            Assert.All(test.Steps, step => Assert.Same(test, step.OwnerTest));
        }

        // Paste and convert to a loop or an if-else take a copy of the step: its own descriptor, with the descriptions and
        // flags of the original.
        [Fact]
        public void A_cloned_step_keeps_its_descriptions_and_flags_over_its_own_descriptor()
        {
            var test = new Test("Login", "Login.tstest");
            var step = new AutomationStep(new CommentActionDescriptor("note"), "note", test)
            {
                CustomDescription = "my note",
                Enabled = false,
                ContinueOnFailure = true
            };

            AutomationStep clone = step.Clone();
            ((CommentActionDescriptor)clone.AutoStep).Comment = "changed";

            Assert.NotSame(step.AutoStep, clone.AutoStep);
            Assert.Equal("note", ((CommentActionDescriptor)step.AutoStep).Comment);
            Assert.Equal("my note", clone.CustomDescription);
            Assert.False(clone.Enabled);
            Assert.True(clone.ContinueOnFailure);
            Assert.Same(test, clone.OwnerTest);
        }

        // A test can't run itself as a step; another test can be added.
        [Fact]
        public void A_test_is_refused_as_a_step_of_itself()
        {
            var login = new Test("Login", "Login.tstest");
            var search = new Test("Search", "Search.tstest");
            string message;

            Assert.False(ExecuteTestActionDescriptor.ValidateTestAsStep(login, login, out message));
            Assert.Contains("Login", message);
            Assert.True(ExecuteTestActionDescriptor.ValidateTestAsStep(login, search, out message));
            Assert.Null(message);
        }

        // A runs B as a step and B runs C: A's children (read from their files under the project) are B and C, so C
        // can't take A as a step (A would run C within C).
        [Fact]
        public void Tests_run_as_steps_are_children_and_C_refuses_A_that_runs_it()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TestAsStep" + Guid.NewGuid().ToString("N"));
            try
            {
                var a = new Test("A", "A.tstest");
                var b = new Test("B", "B.tstest");
                var c = new Test("C", "C.tstest") { Project = new Project(folder) };
                a.Steps.Add(new AutomationStep(new ExecuteTestActionDescriptor(b.Path, b.Name, b.UniqueId), "run B", a));
                b.Steps.Add(new AutomationStep(new ExecuteTestActionDescriptor(c.Path, c.Name, c.UniqueId), "run C", b));
                string savePath;
                foreach (Test test in new[] { a, b, c })
                    Assert.True(TestFileHandler.SaveToDisk(test, out savePath, Path.Combine(folder, test.Path), false));

                Assert.Equal(new[] { "B", "C" }, a.GetChildTestsRecursively(folder).Select(t => t.Name));
                string message;
                Assert.False(ExecuteTestActionDescriptor.ValidateTestAsStep(c, a, out message));
                Assert.Contains("'A'", message);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // A recapture takes the state's image into the step, then deletes the files the state was written to.
        [Fact]
        public void A_captured_state_deletes_the_files_it_was_written_to()
        {
            string folder = Path.Combine(Path.GetTempPath(), "HostState" + Guid.NewGuid().ToString("N"));
            try
            {
                var state = new AutomationHostState("<html></html>", null, BrowserStateCaptureMode.DomOnly, TechnologyType.Html, "failed");
                state.SaveTo(folder, "step1");
                string dom = state.DomFilePath;
                Assert.True(File.Exists(dom));

                state.RemoveDiskResources();
                state.Dispose();

                Assert.False(File.Exists(dom));
                Assert.Null(state.DomFilePath);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
