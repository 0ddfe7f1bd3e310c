/*
 * Drives Firefox through the WebAii framework to choose a file in a page's upload control and
 * submit it. Init builds the settings and starts the shared Manager that Main then uses. The
 * file-dialog handler is registered with the dialog monitor before the click that opens the native
 * dialog. The DOM is refreshed after the dialog is handled and before the upload button is looked
 * up.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Controls.HtmlControls;


namespace FileUploadDialogConsole
{
    class Program
    {
        /// <summary>
        /// Shared by Init and Main; Init must run first or _manager is null.
        /// </summary>
        private static Settings _mySettings;
        private static Manager _manager;
        

        public static void Init()
        {
            // Initialize settings
            Settings settings = new Settings();
            settings.AnnotateExecution = true;
            settings.ExecutionDelay = 0;
            settings.ClientReadyTimeout = 20000;
            settings.AnnotationMode = AnnotationMode.Pen;
            settings.LogLocation = "Logs";
            settings.CreateLogFile = true;
			settings.ExecuteCommandTimeout=60000;

            settings.Web.BaseUrl = "http://encodable.com/uploaddemo/";
            settings.Web.EnableSilverlight = true;
            settings.Web.RecycleBrowser = true;
            settings.Web.DefaultBrowser = BrowserType.FireFox;
			settings.Web.SilverlightConnectTimeout=60000;

            _mySettings = settings;
            _manager = new Manager(_mySettings);
            _manager.Start();
        }

        static void Main(string[] args)
        {
            Init();

            // Leaves dialogs to registered handlers such as the FileUploadDialog below.
            _manager.Settings.UnexpectedDialogAction = UnexpectedDialogAction.DoNotHandle;
            _manager.LaunchNewBrowser(BrowserType.FireFox);
            var testBrowser = _manager.ActiveBrowser.Window;
            testBrowser.Maximize();
          
            _manager.ActiveBrowser.NavigateTo("http://encodable.com/uploaddemo/");
            
           var dialog = new FileUploadDialog(_manager.ActiveBrowser, "C:\\test.txt",DialogButton.OPEN);	
		
            _manager.DialogMonitor.Start();
            _manager.DialogMonitor.AddDialog(dialog);
            var uploadcont = _manager.ActiveBrowser.Find.ById<HtmlInputFile>("uploadname1");
            uploadcont.MouseClick(MouseClickType.LeftClick);
            
            dialog.WaitUntilHandled(10000);
			
			// The file choice changes the page, so the cached DOM is re-read before searching it.
			_manager.ActiveBrowser.RefreshDomTree();
            var uploadbutton = _manager.ActiveBrowser.Find.ById<HtmlInputButton>("uploadbutton");
            uploadbutton.Click();
            // Fixed three-second pause gives the upload time before the monitor stops.
            System.Threading.Thread.Sleep(3000);
            _manager.DialogMonitor.Stop();
            _manager.DialogMonitor.RemoveDialog(dialog);
           
        }
    }
}
