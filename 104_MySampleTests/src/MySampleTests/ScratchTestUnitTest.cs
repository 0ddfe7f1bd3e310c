using Microsoft.VisualStudio.TestTools.UnitTesting;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Extensions;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Automation;

namespace MySampleTests
{
	/// <summary>
	/// Scratch tests for browser dialog handling
	/// </summary>
	[TestClass]
	public class ScratchTestUnitTest: BaseTest
	{
        private TestContext testContextInstance = null;

        /// <summary>
        /// Gets the alert box message
        /// </summary>
        public static string ActualMessage { get; private set; }

        public TestContext TestContext
		{
			get
			{
				return testContextInstance;
			}
			set 
			{
				testContextInstance = value;
			}
		}
		#region [ MyTest Initialize and Cleanup ]

		/// <summary>
		/// Use ClassInitialize to run code before running the first test in the class
		/// </summary>
		/// <param name="testContext"></param>
		[ClassInitialize]
		public static void MyClassInitialize(TestContext testContext) 
		{
		}

		[TestInitialize()]
		public void MyTestInitialize()
		{
			Initialize(false, new TestContextWriteLine(this.TestContext.WriteLine));
		}

		[TestCleanup()]
		public void MyTestCleanup()
		{
			CleanUp();
		}
		/// <summary>
		/// Use ClassCleanup for after all tests in this class have run
		/// </summary>
		[ClassCleanup]
		public static void MyClassCleanup() 
		{
			BaseTest.ShutDown();
		}

		#endregion

		/// <summary>
		/// Scratch test
		/// </summary>
		[TestMethod]
		public void ScratchTest()
		{
            // Turn off automatic handling of unexpected dialogs so the confirm dialog registered
            // below is left for its own handler to close.
            Manager.Settings.UnexpectedDialogAction = UnexpectedDialogAction.DoNotHandle;

            Manager.LaunchNewBrowser(BrowserType.Chrome);

            ActiveBrowser.NavigateTo(@"http://www.w3schools.com/js/tryit.asp?filename=tryjs_alert", true);

            ActiveBrowser.WaitUntilReady();
            // The demo page renders its buttons inside the "iframeResult" frame, so they must be
            // searched there rather than in the top document. The collection is not used further
            // in this test.
            ReadOnlyCollection<HtmlControl> bb = Manager.ActiveBrowser.Frames["iframeResult"].Find.AllByTagName<HtmlControl>("button");

            ConfirmDialog confirm = ConfirmDialog.CreateConfirmDialog(Manager.Current.ActiveBrowser, DialogButton.OK);
            // A custom delegate replaces the default OK handling, so it must set the handle count
            // itself or WaitUntilHandled will not return.
            confirm.HandlerDelegate = ConfirmHandleDialog;

            Manager.Current.DialogMonitor.AddDialog(confirm);
            // The monitor must be started after the dialog is added, otherwise the dialog is not
            // watched from the start.
            Manager.Current.DialogMonitor.Start();

            // Wait for the dialog to be completly handled.
            // NOTE: the HandlDelegate will be run within this period when
            // the alert is detected
            //
            confirm.WaitUntilHandled();

            // Cleanup
            //
            Manager.Current.DialogMonitor.RemoveDialog(confirm);
            Manager.Current.DialogMonitor.Stop();
        }
        private void ConfirmHandleDialog(IDialog dialog)
        {
            ArtOfTest.WebAii.Win32.Button OkButton = new ArtOfTest.WebAii.Win32.Button(dialog.Window, "OK", false);
            OkButton.Click();
            // Marks the dialog as handled once, which releases the WaitUntilHandled call in the
            // test.
            dialog.HandleCount = 1;
            // Unregisters the dialog so the monitor does not try to handle the same confirm again.
            Manager.Current.DialogMonitor.RemoveDialog(dialog);
        }
        public static void AlertDialogHandler(IDialog dialog)
        {
            dialog.Window.WaitForVisibility(true, 15000);

            // !!!_ATTENTION_!!!
            // Caption is the message
            //
            ActualMessage = dialog.Window.AllChildren[2].Caption;

            // Bring the alert box to the front
            dialog.Window.SetPosition(WindowPosition.TopMost);

            // Clear the delegate before calling Handle. Using your own delegate could yield an unexpected behavior 
            dialog.HandlerDelegate = null;

            // Handle runs the built-in handling because the delegate was cleared above, which
            // prevents this method from being called again recursively.
            dialog.Handle();

            // Blocks up to 15000 ms until the alert closes, so the next step does not race with
            // the closing window.
            dialog.Window.WaitForVisibility(false, 15000);
        }

        public delegate void callmethod(Browser actvieBrowser);

        public static void WebTest_CodedStep(Browser actvieBrowser)
        {
            // A short pause gives the browser window time to build its accessibility tree before
            // it is read.
            Thread.Sleep(100);
            AutomationElement automationElement = AutomationElement.FromHandle(actvieBrowser.Window.Handle);
            AutomationElement paneElement;
            AutomationElement filterResultPane;
            var chromeElement = automationElement.GetControlFirstChild(el => el.Current.Name == "Google Chrome");
            // When a custom control follows the Chrome element it is used as the content pane;
            // otherwise the first pane child of the window is used.
            if (chromeElement.GetControlNextSibling(el => el.Current.ControlType == ControlType.Custom) != null)
            {
                paneElement = chromeElement.GetControlNextSibling(el => el.Current.ControlType == ControlType.Custom);
            }
            else
            {
                paneElement = automationElement.GetControlFirstChild(el => el.Current.ControlType == ControlType.Pane);
            }

            // Fixed path through the tree; any null step along it throws.
            filterResultPane = paneElement.GetControlLastChild().GetControlLastChild();
            filterResultPane = filterResultPane.GetControlFirstChild().GetControlFirstChild().GetControlFirstChild().GetControlFirstChild().GetControlFirstChild();
         
        }
    }
}
