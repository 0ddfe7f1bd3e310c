using System;
using System.Text;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.IO;
using ArtOfTest.Common.Extensions;
using ArtOfTest.Common.IO;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Handles the OpenFile dialog in IE.
    /// </summary>
    public class OpenFileDialog : BaseDialog
    {
        /// <summary>
        /// The default title is the localized "Open" text from the common dialog resources.
        /// </summary>
        internal static readonly string COMDLG_TITLE = MUI.GetString(Path.Combine(MUI.MUIDirectory, "comdlg32.dll.mui"), 384, "Open");

        /// <summary>
        /// These are the standard common-dialog control IDs for the OK/Open and Cancel buttons.
        /// </summary>
        internal const int OPEN_BUTTON_ID = 1;
        internal const int CANCEL_BUTTON_ID = 2;

        //These three controls are the different textboxes
        //availible to allow you to type the filename.
        //We enter the path here and then click the OpenButton.
        internal const int FILENAME_EDIT_ID = 1148;
        internal const int DIRECTORY_TOOLBAR_ID = 1001;
        internal const int DIRECTORY_COMBO_ID = 1137;
        internal const int ALTERNATIVE_FILENAME_EDIT_ID = 1152;

        protected string _filePathToSet = string.Empty;
        protected string _titleToCheckFor = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        protected OpenFileDialog(WpfApplication application, DialogButton dismissButton, string filePath, string title)
          : base(application, dismissButton)
        {
            // Only OPEN, CLOSE and CANCEL have handling in Handle, so other buttons are refused
            // here.
            if (dismissButton != DialogButton.OPEN && dismissButton != DialogButton.CLOSE && dismissButton != DialogButton.CANCEL)
            {
                throw new ArgumentException("OpenFile dialog can only have a dismiss button of type: OPEN, CANCEL, or CLOSE.");
            }

            // A null, empty or whitespace-only title falls back to the localized default title.
            _titleToCheckFor = string.IsNullOrEmpty(title) || title.Trim().Length == 0 ? COMDLG_TITLE : title;
            _filePathToSet = filePath;
        }

        /// <summary>
        /// Creates an instance of <see cref="OpenFileDialog"/>.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="dismissButton"></param>
        /// <param name="filePath"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static OpenFileDialog CreateOpenFileDialog(WpfApplication application, DialogButton dismissButton, string filePath, string title = null)
        {
            return new OpenFileDialog(application, dismissButton, filePath, title);
        }

        #region Properties
        /// <summary>
        /// FilePath to enter. This can be a local or network path.
        /// </summary>
        public string FilePath
        {
            get
            {
                return _filePathToSet;
            }
            set
            {
                _filePathToSet = value;
            }
        }
        #endregion

        /// <inheritdoc/>
        public override bool IsDialogActive(WindowCollection dialogs)
        {
            //IE8 with DEP on IE will raise a COMDLG OpenFile handler without any buttons,
            //and we just wait for the matching dialog properties to show up.
            //Because of this we use a "Title" property to check for the COMDLG OpenFile handler.
            //If title is not set we check the default.
            if (IsDialogActiveByTitle(dialogs, _titleToCheckFor))
            {
                return true;
            }

            //Do a full check, this will assume the root element is an OpenFileDialog and not a Child so we filter the child elements.
            foreach (Window dialog in dialogs)
            {
                // The match provider may be null, in which case no window matches here.
                IFileUploadDialogMatch matchResult = DialogMatchProvider?.CreateDialogMatch<IFileUploadDialogMatch>(dialog);

                if (matchResult != null && matchResult.Success)
                {
                    return true;
                }
            }

            return false;
        }

        /// <inheritdoc/>
        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());
            if (HandlerDelegate != null)
            {
                HandlerDelegate(this);
            }
            else
            {
                try
                {
                    ArtOfTest.WebAii.Core.Desktop desktop = new ArtOfTest.WebAii.Core.Desktop();

                    // Focus must be on the dialog before typing, because the path is sent as
                    // keystrokes to whatever control has focus.
                    Window.SetFocus();
                    // Waits until the window is stable before typing, so keystrokes are not lost.
                    Window.WaitForStable(500, 5000);

                    //After entering the text we click open.
                    Button openButton = new Button((HWND)Window.Handle, OPEN_BUTTON_ID);
                    Button cancelButton = new Button((HWND)Window.Handle, CANCEL_BUTTON_ID);

                    //Use the desktop type API to simulate user typing. This will allow
                    //handling them accross diffrent browsers/features.
                    if (!string.IsNullOrEmpty(_filePathToSet))
                    {
                        desktop.KeyBoard.TypeText(_filePathToSet, 10, 10);
                    }

                    switch (DismissButton)
                    {
                        case DialogButton.CLOSE:
                            Window.Close();
                            break;
                        case DialogButton.OPEN:
                            // If the path does not exist, clicking Open raises a child message box
                            // with the same title instead of closing the dialog.
                            openButton.Click();
                            //Give time for dialog to fill extra control with items.
                            System.Threading.Thread.Sleep(1000);

                            // Make sure we navigated to the desired folder.
                            IntPtr openFileDialogHandle = NativeMethods.User32.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "#32770", _titleToCheckFor); // Limit to only searching for OpenFileDialogs and their titles to improve performance of the search

                            // See if there is a full fledged dialog window.
                            if (openFileDialogHandle != IntPtr.Zero &&
                                openFileDialogHandle != Window.Handle && // In some cases, the IFileOperation dialog mimics the Super Bar, so we need to confirm that the window handle IS NOT the super bar
                                NativeMethods.User32.GetParent(openFileDialogHandle) == Window.Handle)
                            {
                                // The desired folder was not found. Close the Window and click cancel.
                                Window folderNotFoundWindow = new Window(openFileDialogHandle);
                                // The message box is closed and its disappearance awaited before
                                // Cancel is clicked, because Cancel cannot be reached while the
                                // modal box is open.
                                folderNotFoundWindow.Close();
                                // Wait for Window to go away.
                                folderNotFoundWindow.WaitForVisibility(false, 500, true);
                                //Cancel out of the dialog if the file was not found
                                cancelButton.Click();
                                ErrorText = "OpenFileDialog: The file '" + _filePathToSet + "' was not found.";
                                CurrentState = DialogCurrentState.InError;
                                // Returns early so the state stays InError instead of being
                                // overwritten with Handled.
                                return;
                            }
                            break;
                        case DialogButton.CANCEL:
                            cancelButton.Click();
                            break;
                    }

                    CurrentState = DialogCurrentState.Handled;
                }

                catch (Exception exc)
                {
                    // Exceptions are logged and swallowed, leaving CurrentState unchanged.
                    TraceInfo.Error.ReportException(exc);
                    Manager.Current.Log.WriteLine("OpenFileDialog::Handle():" + exc.ToString());
                }
            }
        }
    }
}
