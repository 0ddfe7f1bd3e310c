using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FileUploadDialog
{

    [TestClass]
    public class Test
    {
        Settings _mySettings;
        Manager _manager;        

        /// <summary>
        /// Called at the start of the test method; it is not marked as a test initializer.
        /// </summary>
        public void Init()
        {
            _mySettings = new Settings();

            #region Optional _mySettings Settings

            // Optional settings. Go to Manager.Settings.xxx and select
            // the setting directly from intellisense.

            // You can for instance change the Action Visual Indication...
            _mySettings.AnnotateExecution = true;
            _mySettings.ExecutionDelay = 0;
            _mySettings.ClientReadyTimeout = 20000;
            _mySettings.AnnotationMode = AnnotationMode.Flash;
            _mySettings.LogLocation = "Logs";
            _mySettings.CreateLogFile = true;
            _mySettings.ExecuteCommandTimeout = 60000;

            // Web specific settings.
            _mySettings.Web.BaseUrl = "http://encodable.com/uploaddemo/";
            _mySettings.Web.EnableSilverlight = true;
            _mySettings.Web.RecycleBrowser = true;
            _mySettings.Web.DefaultBrowser = BrowserType.InternetExplorer;
            _mySettings.Web.SilverlightConnectTimeout = 60000;
            #endregion

            _manager = new Manager(_mySettings);

            // Start the manager. This will actually start all
            // the modules selected to run and set then ready to run.
            _manager.Start();
        }        
        
        [TestMethod]
        public void FileUploadDialog()
        {
            // Initialize WebAii...
            Init();
            // Any dialog not registered with the monitor is cancelled rather than left blocking
            // the browser.
            _manager.Settings.UnexpectedDialogAction = UnexpectedDialogAction.HandleAndContinue;

            // This line launches an Internet Explorer browser.
            _manager.LaunchNewBrowser(BrowserType.InternetExplorer);
            Window mainWindow = _manager.ActiveBrowser.Window;
            mainWindow.Maximize();

            // Navigate to your initial AUT (Application Under Test).
            _manager.ActiveBrowser.NavigateTo("http://encodable.com/uploaddemo/");

            // First create the FileUploadDialog.
            ArtOfTest.WebAii.Win32.Dialogs.FileUploadDialog _fileDialog = new ArtOfTest.WebAii.Win32.Dialogs.FileUploadDialog(_manager.ActiveBrowser, 
                @"C:\test.txt", DialogButton.OPEN);
            // The monitor must be running and the handler registered before the click opens the
            // chooser; otherwise the dialog appears unhandled and UnexpectedDialogAction cancels
            // it.
            _manager.DialogMonitor.Start();
            _manager.DialogMonitor.AddDialog(_fileDialog);

            // Click the file input to trigger the file upload dialog.
            HtmlInputFile upload = _manager.ActiveBrowser.Find.ById<HtmlInputFile>("uploadname1");
            upload.MouseClick(MouseClickType.LeftClick);
            // The chooser is modal and driven from another window, so wait up to 10 seconds for
            // the handler to fill in the path and press Open before continuing.
            _fileDialog.WaitUntilHandled(10000);

            // Selecting a file changes the page, so refresh the cached DOM before searching for
            // the upload button.
            _manager.ActiveBrowser.RefreshDomTree();
            HtmlInputButton upload2 = _manager.ActiveBrowser.Find.ById<HtmlInputButton>("uploadbutton");
            upload2.Click();
            // Fixed three-second pause for the upload to finish; nothing here checks that it
            // completed.
            System.Threading.Thread.Sleep(3000);

            // Cleanup by removing the dialog from the monitor.
            _manager.DialogMonitor.Stop();
            // Stop first so the monitor is no longer polling while the handler is removed.
            _manager.DialogMonitor.RemoveDialog(_fileDialog);
        }
    }
}
