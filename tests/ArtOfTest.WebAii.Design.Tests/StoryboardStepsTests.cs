using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors;
using ArtOfTest.WebAii.Win32.Dialogs;
using Xunit;
using static Tests.Shared.StepCode;
using WindowState = ArtOfTest.WebAii.Controls.Xaml.Wpf.WindowState;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The steps whose thumbnails the storyboard picks, without a browser: the code each generates, the
    /// alert handler's buttons and the wait for an address's match.
    /// </summary>
    public class StoryboardStepsTests
    {
        [Fact]
        public void StepsGenerateTheirCode()
        {
            string wait = Code(new WaitForUrlActionDescriptor { Url = "/done", Timeout = 5000 });
            Assert.Contains("System.Diagnostics.Stopwatch urlWatch = System.Diagnostics.Stopwatch.StartNew()", wait);
            Assert.Contains("(ActiveBrowser.Url.IndexOf(\"/done\", System.StringComparison.OrdinalIgnoreCase) < 0)", wait);
            Assert.Contains("System.Threading.Thread.Sleep(100)", wait);
            Assert.Contains("(urlWatch.ElapsedMilliseconds >= 5000)", wait);

            Assert.Contains("Log.CaptureBrowser(ActiveBrowser);", Code(new CaptureWindowActionDescriptor(CaptureWindowType.Browser)));
            Assert.Contains("Log.CaptureDesktop();", Code(new CaptureWindowActionDescriptor(CaptureWindowType.Desktop)));
            Assert.Contains("ActiveBrowser.Annotator.Annotate(\"Logged in\", false);", Code(new CustomAnnotationActionDescriptor { Message = "Logged in" }));
            Assert.Contains("Log.CaptureWindow(Manager.ActiveApplication.MainWindow, \"WindowBitmap\");", Code(new CaptureWpfWindowSnapshotDescriptor(CaptureWpfWindowType.Window)));
            Assert.Contains("Manager.ActiveApplication.MainWindow.Window.Maximize();", Code(new ChangeWindowStateActionDescriptor(WindowState.Maximized, string.Empty)));
            Assert.Contains("Manager.ActiveApplication.WaitForWindow(\"Orders\").Window.Close();", Code(new ChangeWindowStateActionDescriptor(WindowState.Closed, "Orders")));
        }

        [Theory]
        [InlineData(DialogButton.OK, true)]
        [InlineData(DialogButton.CLOSE, true)]
        [InlineData(DialogButton.CANCEL, false)]
        public void AlertIsDismissedOnlyByOkOrClose(DialogButton button, bool allowed)
        {
            string error;
            Assert.Equal(allowed, new AlertDialogHandlerDescriptor().ButtonAllowed(button, out error));
            Assert.Equal(allowed, error.Length == 0);
        }

        [Theory]
        [InlineData("http://127.0.0.1:8080/Orders/Done", "/orders/done", true)]
        [InlineData("http://127.0.0.1:8080/orders", "/orders/done", false)]
        [InlineData(null, "/orders", false)]
        public void WaitForUrlMatchesAPartOfTheAddressWithoutCase(string actual, string expected, bool matches)
        {
            Assert.Equal(matches, WaitForUrlActionDescriptor.Matches(actual, expected));
        }
    }
}
