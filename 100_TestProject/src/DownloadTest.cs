/*
 * Runs NUnit tests that drive Internet Explorer through the WebAii framework, clicking download
 * links for doc, pdf and zip files and letting a dialog handler choose Save or Open. Setup starts
 * a Manager, opens the test page and keeps the active browser in a field that every test and
 * Teardown use. Each test goes through DownloadFile, which registers the dialog handler before
 * clicking the link and then waits for the dialog to be handled. Save tests check that the file
 * landed in a per-user folder. Open tests instead wait for a process with a matching name to
 * appear and then kill it.
 */
namespace TestProject
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.IO;

    using NUnit.Framework;

    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Win32.Dialogs;
    using ArtOfTest.WebAii.Controls.HtmlControls;

    /// <summary>
    /// The lower-cased member name is used both as the file extension and as the link id prefix,
    /// e.g. Pdf gives "pdf", ".pdf" and "pdfLink".
    /// </summary>
    public enum TestFileType
    {
        Doc,
        Zip,
        Pdf
    }

    [TestFixture]
    public class TestClass
    {
        private const string TestURL = @"http://localhost:50014/index.aspx";
        /// <summary>
        /// Set by Setup and cleared by Teardown; Teardown reaches the Manager through this field,
        /// so Setup must have succeeded first.
        /// </summary>
        private Browser browser;

        /// <summary>
        /// Created in Setup and deleted with its contents in Teardown, so saved files do not carry
        /// over between tests.
        /// </summary>
        private readonly string DownloadFolder = 
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TempDownloads");

        [SetUp]
        public void Setup()
        {
            Settings.WebSettings webSettings =
                new ArtOfTest.WebAii.Core.Settings.WebSettings
                    {
                        BaseUrl = "about:blank",
                        Browser = BrowserExecutionType.InternetExplorer,
                        DefaultBrowser = BrowserType.InternetExplorer,
                        KillBrowserProcessOnClose = true
                    };

            // Timeouts are in milliseconds: 30 s for client ready and element waits, 20 s per
            // command.
            Settings executionSettings = new Settings(webSettings, null)
                                             {
                                                 UnexpectedDialogAction = UnexpectedDialogAction.HandleAndContinue,
                                                 ClientReadyTimeout = 30000,
                                                 CreateLogFile = false,
                                                 ElementWaitTimeout = 30000,
                                                 ExecuteCommandTimeout = 20000
                                             };
            // Created before the browser starts, so the save path's folder already exists when the
            // dialog writes to it.
            if (!Directory.Exists(DownloadFolder))
            {
                Directory.CreateDirectory(DownloadFolder);
            }

            var manager = new Manager(executionSettings);
            manager.Start();
            manager.LaunchNewBrowser(BrowserType.InternetExplorer);
            manager.ActiveBrowser.NavigateTo(TestURL, true);
            manager.ActiveBrowser.WaitUntilReady();
            browser = manager.ActiveBrowser;
        }

        [TearDown]
        public void Teardown()
        {
            // Close any windows used in this test when the test ends
            browser.Manager.Dispose();
            if (Directory.Exists(DownloadFolder))
            {
                Directory.Delete(DownloadFolder, true);
            }
            browser = null;
        }

        [Test]
        public void OpenDoc()
        {
            OpenFile(TestFileType.Doc);
        }

        [Test]
        public void SaveDoc()
        {
            SaveFile(TestFileType.Doc);
        }

        [Test]
        public void OpenPdf()
        {
            OpenFile(TestFileType.Pdf);
        }

        [Test]
        public void SavePdf()
        {
            SaveFile(TestFileType.Pdf);
        }

        [Test]
        public void SaveZip()
        {
            SaveFile(TestFileType.Zip);
        }

        private void SaveFile(TestFileType type)
        {
            var filePath = DownloadFile(DialogButton.Save, type);
            // DownloadFile returns a path only for Save, so a null here would mean no target was
            // chosen.
            Assert.IsNotNull(filePath);
            Assert.IsTrue(File.Exists(filePath));
        }

        private void OpenFile(TestFileType type)
        {
            var filePath = DownloadFile(DialogButton.Open, type);

            // Open passes no save path, so a null return confirms the Open branch ran.
            Assert.IsNull(filePath);

            AssertAndCloseProcess(type);
        }

        private string DownloadFile(DialogButton action, TestFileType type)
        {
            // ARRANGE
            string typeValue = type.ToString().ToLower();
            // Stays null for Open, which the dialog handler receives as its save path.
            string savePath = null;
            if (action == DialogButton.Save)
            {
                // The name is timestamp digits plus the extension, e.g. something ending in ".zip"
                // for Zip.
                savePath = Path.Combine(DownloadFolder, DateTime.Now.ToString("yyyyMMddHHssfff") + "." + typeValue);
            }
            // The handler must exist before the click so it is already watching when the download
            // dialog appears.
            var downloadDialogHandler = new DownloadDialogsHandler(browser, action, savePath, browser.Desktop);
            
            // ACT
            Element link = browser.WaitForElement(new HtmlFindExpression("tagname=a", "id=" + typeValue + "Link"), 10000, false);
            new HtmlAnchor(link).Click(true);

            // ASSERT
            downloadDialogHandler.WaitUntilHandled(30000);
            return savePath;
        }

        private void AssertAndCloseProcess(TestFileType type)
        {
            string pName = null;
            switch (type)
            {
                case TestFileType.Doc:
                    pName = "winword";
                    break;
                case TestFileType.Pdf:
                    pName = "acrord32";
                    break;
                case TestFileType.Zip:
                    // No test opens a zip, and this throw stops the helper before any process
                    // check.
                    throw new ApplicationException("Zip file can't be executed!");
            }

            // Polls for up to 10 s until some running process has the expected lower-cased name.
            browser.Manager.Wait.For<bool>(b => Process.GetProcesses().Any(p => p.ProcessName.ToLower() == pName), true, false, 10000);

            // Single throws when no process matches or when more than one does, so an instance
            // left running from before makes the test fail.
            var process = Process.GetProcesses().Single(p => p.ProcessName.ToLower() == pName);

            process.Kill();
            process.WaitForExit();
            // Kill, then wait for the exit, then release the process handle.
            process.Close();
        }
    }
}
