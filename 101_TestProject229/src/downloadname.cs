/*
 * Coded WebAii test step that clicks a download link and captures text from the download dialog
 * that opens. downloadname_CodedStep2 registers a dialog handler for Internet Explorer or headless
 * Chrome with the DialogMonitor, starts it, clicks the link, and after a fixed wait reads the
 * static downloadtext. The handler runs under downloadLock: it focuses the dialog, sends
 * keystrokes, copies the selection through the clipboard into downloadtext and marks the dialog
 * handled. The lock is what orders the handler's write before the test thread's read.
 */
using System;
using System.Threading;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace TestProject229
{
    public class downloadname : BaseWebAiiTest
    {
        private Pages _pages = null;
        /// <summary>
        /// Created lazily on first use with Manager.Current, then reused for the life of this
        /// instance.
        /// </summary>
        public Pages Pages
        {
            get
            {
                if (_pages == null)
                {
                    _pages = new Pages(Manager.Current);
                }

                return _pages;
            }
        }
        
        /// <summary>
        /// Shared between the handler and the test step; it stays "empty" until a handler stores
        /// clipboard text.
        /// </summary>
        static string downloadtext = "empty";

        /// <summary>
        /// Held by a handler for its whole run, so the test thread waits for a running handler to
        /// finish before it reads downloadtext.
        /// </summary>
        private static readonly object downloadLock = new object();

        /// <summary>
        /// Uses only the keyboard: two Down presses then Enter, with 500 ms pauses and a final 1 s
        /// wait for the dialog to react.
        /// </summary>
        private static void MoveMouse()
        {
            
            Thread.Sleep(500);
            Manager.Current.Desktop.KeyBoard.KeyDown(System.Windows.Forms.Keys.Down);
            Thread.Sleep(500);
            Manager.Current.Desktop.KeyBoard.KeyDown(System.Windows.Forms.Keys.Down);
            Thread.Sleep(500);
            Manager.Current.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Return);
            Thread.Sleep(1000);
        }

        private static void CopyToClipboard()
        {
            // Copy the selected text to the clipboard
            Thread thread;
            Thread.Sleep(2000);
            string text = string.Empty;
            Exception ThreadEx = null;

            // Windows Forms clipboard access needs a single-threaded apartment thread, so the copy
            // runs on a new STA thread, and Join blocks until it finishes, which makes text safe
            // to read afterwards.
            thread = new Thread(new ThreadStart(delegate
            {
                try
                {
                    Thread.Sleep(500);
                    Manager.Current.Desktop.KeyBoard.KeyDown(System.Windows.Forms.Keys.Control);
                    Manager.Current.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.C);
                    Manager.Current.Desktop.KeyBoard.KeyUp(System.Windows.Forms.Keys.Control);
                    Thread.Sleep(200);
                    text = System.Windows.Forms.Clipboard.GetText();
                    System.Windows.Forms.Clipboard.Clear();
                }
                catch (Exception ex)
                {
                    ThreadEx = ex;
                }
            }));
            // Set thread STA mode for clipboard operations
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            Manager.Current.Log.WriteLine(text);

            downloadtext = text;
        }

        /// <summary>
        /// Test procedure for: 'downloadname'
        /// </summary>
        /// 
        [CodedStep(@"Click on Download button and get window text")]
        public void downloadname_CodedStep2()
        {
            // Trace output using the following code
            Log.WriteLine(Manager.DialogMonitor.Dialogs.Count.ToString() + " - is initial count");
            
            IEDownloadDialog DownloadDialog = new IEDownloadDialog(ActiveBrowser, DialogButton.OK, Manager.Desktop);
            GenericDialog DownloadDialogFF = new GenericDialog(ActiveBrowser, "Save As", true);
            {
                if (Manager.ActiveBrowser.BrowserType == BrowserType.InternetExplorer)
                {
                    DownloadDialog.HandlerDelegate = HandelerIE;
                    Manager.DialogMonitor.AddDialog(DownloadDialog);
                }
                // Only these two browser types get a handler; for any other type no dialog is
                // registered and downloadtext keeps its previous value.
                if (Manager.ActiveBrowser.BrowserType == BrowserType.ChromeHeadless)
                {
                    DownloadDialogFF.HandlerDelegate = HandelerChrome;
                    Manager.DialogMonitor.AddDialog(DownloadDialogFF);
                }
                
                Log.WriteLine(Manager.DialogMonitor.Dialogs.Count.ToString() + " - is before count");
                Manager.DialogMonitor.Start();

                Pages.SampleTextFilesAnd.DownloadLink.Click(false);
                // The fixed 5 s wait gives the monitor time to detect the dialog and the handler
                // time to take downloadLock; if the handler has not started by then, the lock is
                // acquired at once and the earlier value is logged.
                Thread.Sleep(5000);
                lock (downloadLock)
                {
                    Log.WriteLine(downloadtext);
                }
                Manager.Current.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Escape);
                Manager.DialogMonitor.RemoveDialog(DownloadDialog);
                Manager.DialogMonitor.RemoveDialog(DownloadDialogFF);
                Log.WriteLine(Manager.DialogMonitor.Dialogs.Count.ToString() + " - is after count");
            }
        }
       
        void HandelerIE(IDialog dialog)
        {
            lock (downloadLock)
            {
                dialog.Window.SetActive();
                dialog.Window.SetFocus();
                Manager.Current.Log.WriteLine(dialog.Window.Caption.ToString());
                MoveMouse();
                CopyToClipboard();

                Manager.Current.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Escape);
                // Setting HandleCount and CurrentState tells the DialogMonitor that this dialog
                // has been dealt with.
                dialog.HandleCount = 1;
                dialog.CurrentState = DialogCurrentState.Handled;
                dialog.Window.Close();
            }
        }

        void HandelerChrome(IDialog dialoge)
        {
            lock (downloadLock)
            {
                dialoge.Window.SetActive();
                dialoge.Window.SetFocus();
                Manager.Current.Log.WriteLine(dialoge.Window.Caption.ToString());
                CopyToClipboard();
                dialoge.HandleCount = 1;
                dialoge.CurrentState = DialogCurrentState.Handled;
                dialoge.Window.Close();
            }
        }
    }
}
