using ArtOfTest.WebAii.Core;
using Xunit;

namespace ArtOfTest.WebAii.Tests
{
    [Collection("Manager")]
    public class AnnotatorTests
    {
        // Job: the execution engine annotates each step through the desktop's annotator. Without
        // AnnotateExecution (the default) nothing is drawn: no WPF window is made, which under Mono
        // would throw, and the step does not wait for the display time. The message is logged only
        // when LogAnnotations is set.
        [Fact]
        public void A_step_is_logged_when_asked_and_drawn_only_when_the_execution_is_annotated()
        {
            using (Manager manager = new Manager(false))
            {
                manager.Settings.CreateLogFile = false;
                manager.Start();
                Assert.False(manager.Settings.AnnotateExecution);

                manager.Desktop.Annotator.Annotate("Click 'Submit'", true);
                Assert.DoesNotContain("Click 'Submit'", manager.Log.Text);

                manager.Settings.LogAnnotations = true;
                manager.Desktop.Annotator.Annotate("Click 'Submit'", true);
                Assert.Contains("Click 'Submit'", manager.Log.Text);
            }
        }
    }
}
