/*
 * Recognizes browser and Windows dialogs by checking the exact shape of their UI Automation or
 * Win32 child-window trees, and returns the controls a caller needs to drive them. Each match
 * class does all its work in its constructor. It walks fixed child positions, control types and
 * class names, and returns at the first mismatch, which leaves Success false. Success becomes true
 * only when every check passes, so callers should read it before using any element property: some
 * properties may be null, or partly filled, after a failed match. The two Win32 matches enumerate
 * child windows by class name and control ID instead of walking automation children, and
 * GenericFirefoxDialogMatch reports failure through a null ContainerElement rather than a flag.
 */
using System;
using System.Windows.Automation;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Win32.Constants;
using ArtOfTest.Common.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    /// <summary>
    /// Matches a log-on dialog that is a Window with exactly nine control children. The user field
    /// sits at child index 4, the password field two siblings later, and the OK button directly
    /// after the password field.
    /// </summary>
    internal class FirefoxLogOnDialogMatch
    {
        private readonly bool _success;
        private AutomationElement _userEdit;
        private AutomationElement _passwordEdit;
        private AutomationElement _okButton;

        public FirefoxLogOnDialogMatch(AutomationElement dialog)
        {
            if (dialog.Current.ControlType != ControlType.Window)
                return;
            // Exactly nine children are required, so a dialog with one control more or less does
            // not match at all.
            if (dialog.GetControlChildrenCount() != 9)
                return;
            var c = dialog.GetControlChild(4);
            if (c == null)
                return;
            // The child at index 4 either is the Edit itself or wraps one as its first child; any
            // other shape ends the match. This assignment happens before the later checks, so
            // UserEdit can already be set while Success is false.
            if (c.Current.ControlType != ControlType.Edit)
            {
                var e = c.GetControlFirstChild();
                if (e == null || e.Current.ControlType != ControlType.Edit)
                    return;
                _userEdit = e;
            }
            else
            {
                _userEdit = c;
            }
            // The element directly after the user field is skipped. The second sibling is taken as
            // the password field and gets the same Edit-or-wrapper test.
            var p = c.GetControlNextSibling().GetControlNextSibling();
            if (p == null)
                return;
            if (p.Current.ControlType != ControlType.Edit)
            {
                var e = p.GetControlFirstChild();
                if (e == null || e.Current.ControlType != ControlType.Edit)
                    return;
                _passwordEdit = e;
            }
            else
            {
                _passwordEdit = p;
            }
            // The OK button is looked up from p, the element found in the tree, not from an inner
            // edit. So when p is a wrapper, the button must be the wrapper's next sibling.
            var ok = p.GetControlNextSibling();
            if (ok == null)
                return;

            // Ensure it is a button
            if (ok.Current.ControlType != ControlType.Button)
                return;

            // Success is set only here, after every shape check has passed.
            _success = true;
            _okButton = ok;
        }

        public bool Success
        {
            get { return _success; }
        }

        public AutomationElement UserEdit
        {
            get { return _userEdit; }
        }

        public AutomationElement PasswordEdit
        {
            get { return _passwordEdit; }
        }

        public AutomationElement OkButton
        {
            get { return _okButton; }
        }
    }

    /// <summary>
    /// Matches a log-on sheet whose first child has class WebViewDialogControl. It descends two
    /// levels by first child, reads the credential fields from a content element with exactly four
    /// children, and reads the button from the last child at that same level.
    /// </summary>
    internal class SafariLogOnDialogMatch
    {
        private readonly bool _success;
        private AutomationElement _userEdit;
        private AutomationElement _passwordEdit;
        private AutomationElement _logInButton;

        public SafariLogOnDialogMatch(AutomationElement dialog)
        {
            // The root must have exactly two control children, and only the first of them is
            // examined.
            if (dialog.GetControlChildrenCount() != 2)
                return;

            var shell = dialog.GetControlFirstChild();
            if (shell == null || shell.Current.ClassName != "WebViewDialogControl")
                return;

            // Child
            var shell2 = shell.GetControlFirstChild();
            if (shell2 == null)
                return;

            // Child
            var shell3 = shell2.GetControlFirstChild();
            if (shell3 == null)
                return;

            // The content block is the child at index 2 of the third level. Its children at
            // indexes 1 and 3 must each hold an Edit as their first child, user name then
            // password.
            var contents = shell3.GetControlChild(2);
            if (contents == null || contents.GetControlChildrenCount() != 4)
                return;

            // get user edit
            var usernameDiv = contents.GetControlChild(1);
            if (usernameDiv == null)
                return;

            var userEdit = usernameDiv.GetControlFirstChild();
            if (userEdit == null || userEdit.Current.ControlType != ControlType.Edit)
                return;

            // get password edit
            var passwordDiv = contents.GetControlChild(3);
            if (passwordDiv == null)
                return;

            var passwordEdit = passwordDiv.GetControlFirstChild();
            if (passwordEdit == null || passwordEdit.Current.ControlType != ControlType.Edit)
                return;

            // button panel
            var buttonPanel = shell3.GetControlLastChild();
            // The button panel is the last child at that level and must have exactly two children.
            // The first of them is taken as the log-in button.
            if (buttonPanel == null || buttonPanel.GetControlChildrenCount() != 2)
                return;

            // log in button
            var logInButton = buttonPanel.GetControlFirstChild();
            if (logInButton == null || logInButton.Current.ControlType != ControlType.Button)
                return;

            // All four fields are assigned together at the end, so unlike the Firefox log-on
            // match, nothing is exposed unless the whole shape matched.
            _success = true;
            _userEdit = userEdit;
            _passwordEdit = passwordEdit;
            _logInButton = logInButton;
        }

        public bool Success
        {
            get { return _success; }
        }

        public AutomationElement UserEdit
        {
            get { return _userEdit; }
        }

        public AutomationElement PassEdit
        {
            get { return _passwordEdit; }
        }

        public AutomationElement LogInButton
        {
            get { return _logInButton; }
        }
    }
    
    /// <summary>
    /// Matches a Win32 file-open dialog by visiting its child windows and picking out controls by
    /// window class plus control ID, rather than by position.
    /// </summary>
    internal class FileUploadDialogMatch
    {
        private bool _success;
        private Button _openButton;
        private Button _cancelButton;
        private Window _addressToolbar;
        private Window _fileNameEdit;

        public FileUploadDialogMatch(Window dialog)
        {
            IntPtr windowHandle = dialog.Handle;

            // The callback runs once for each child window that EnumChildWindows reports.
            // Returning true keeps the enumeration going, so every child is seen, and a later
            // match of the same kind replaces an earlier one.
            NativeMethods.EnumWindowsProc childProc = delegate(IntPtr handle, int lParam)
                                                      {
                                                          Window w = new Window(handle);
                                                          uint id = NativeMethods.User32.GetWindowLong(handle, (int)WindowLongIndex.GWL_ID);

                                                          // The buttons are built from the dialog and a fixed
                                                          // number, not from the enumerated handle w, while
                                                          // the toolbar and edit keep the enumerated Window.
                                                          // The file name edit is accepted under either of two
                                                          // IDs.
                                                          if (w.ClassName == "Button" && id == (uint)DlgCtrlId.IDOK)
                                                              _openButton = new Button(dialog, 1);
                                                          else if (w.ClassName == "Button" && id == (uint)DlgCtrlId.IDCANCEL)
                                                              _cancelButton = new Button(dialog, 2);
                                                          else if (w.ClassName == "ToolbarWindow32" && id == 1001u)
                                                              _addressToolbar = w;
                                                          else if (w.ClassName == "Edit" && (id == 1148u || id == 1152u))
                                                              _fileNameEdit = w;

                                                          return true;
                                                      };

            // EnumChildWindows calls the callback before it returns, so all fields are filled in
            // before the checks below read them.
            NativeMethods.User32.EnumChildWindows(windowHandle, childProc, new IntPtr());

            // Open, Cancel and the file name edit are required on every system. The address
            // toolbar is required only on Vista or later, so on older Windows a dialog without it
            // still matches. The fields found stay set even when Success ends up false.
            if (_openButton == null || _cancelButton == null || _fileNameEdit == null)
                return;

            if (Utils.IsVistaOrLater() && _addressToolbar == null)
                return;

            _success = true;
        }

        public bool Success
        {
            get { return _success; }
        }

        public Window FileNameEdit
        {
            get { return _fileNameEdit; }
        }

        public Window AddressToolbar
        {
            get { return _addressToolbar; }
        }

        public Button CancelButton
        {
            get { return _cancelButton; }
        }

        public Button OpenButton
        {
            get { return _openButton; }
        }
    }

    /// <summary>
    /// Matches a Firefox download prompt of window class MozillaDialogClass. A Custom element at
    /// child index 7 holds a Custom body whose first and last children are radio buttons, and the
    /// children at indexes 8 and 9 are buttons.
    /// </summary>
    internal class FirefoxOpenPreDownloadDialogMatch
    {
        private readonly bool _success;
        private readonly AutomationElement _openRadio;
        private readonly AutomationElement _saveRadio;
        private readonly AutomationElement _okButton;

        public FirefoxOpenPreDownloadDialogMatch(AutomationElement dialog)
        {
            if (dialog.Current.ClassName != "MozillaDialogClass")
                return;

            // text
            var textElement = dialog.GetControlChild(7);
            if (textElement == null || textElement.Current.ControlType != ControlType.Custom)
                return;

            var bodyEl = textElement.GetControlChild(1);
            if (bodyEl == null || bodyEl.Current.ControlType != ControlType.Custom)
                return;

            var openRadioEl = bodyEl.GetControlFirstChild();
            if (openRadioEl == null || openRadioEl.Current.ControlType != ControlType.RadioButton)
                return;

            var saveRadioEl = bodyEl.GetControlLastChild();
            if (saveRadioEl == null || saveRadioEl.Current.ControlType != ControlType.RadioButton)
                return;

            var okBtn = dialog.GetControlChild(8);
            if (okBtn == null || okBtn.Current.ControlType != ControlType.Button)
                return;

            // The button at index 9 must exist and be a Button for the match to succeed, but it is
            // not kept. Only the button at index 8 is exposed, as OkButton.
            var cancelBtn = dialog.GetControlChild(9);
            if (cancelBtn == null || cancelBtn.Current.ControlType != ControlType.Button)
                return;
            
            _success = true;
            _openRadio = openRadioEl;
            _saveRadio = saveRadioEl;
            _okButton = okBtn;
        }

        public bool Success
        {
            get { return _success; }
        }

        public AutomationElement OkButton
        {
            get { return _okButton; }
        }

        public AutomationElement OpenRadio
        {
            get { return _openRadio; }
        }

        public AutomationElement SaveRadio
        {
            get { return _saveRadio; }
        }
    }

    /// <summary>
    /// Uses the same window class as the prompt above, but requires a Text element rather than a
    /// Custom one at child index 7. That difference is what separates the two matches. Here the
    /// button at index 8 is exposed as SaveButton, and index 9 only has to be a button.
    /// </summary>
    internal class FirefoxBinaryPreDownloadDialogMatch
    {
        private readonly bool _success;
        
        private readonly AutomationElement _saveButton;

        public FirefoxBinaryPreDownloadDialogMatch(AutomationElement dialog)
        {
            if (dialog.Current.ClassName != "MozillaDialogClass")
                return;

            // text
            var textElement = dialog.GetControlChild(7);
            if (textElement == null || textElement.Current.ControlType != ControlType.Text)
                return;

            var saveBtn = dialog.GetControlChild(8);
            if (saveBtn == null || saveBtn.Current.ControlType != ControlType.Button)
                return;

            var cancelBtn = dialog.GetControlChild(9);
            if (cancelBtn == null || cancelBtn.Current.ControlType != ControlType.Button)
                return;

            _success = true;

            _saveButton = saveBtn;
        }

        public bool Success
        {
            get { return _success; }
        }

        public AutomationElement SaveButton
        {
            get { return _saveButton; }
        }
    }

    /// <summary>
    /// Matches a Safari download sheet. Under a WebViewDialogControl first child and one more
    /// first-child level, a Custom container holds three children: a Custom element at index 0, a
    /// Table at index 1 that carries the file name, and a Custom button row at index 2 with three
    /// buttons.
    /// </summary>
    internal class SafariDownloadDialogMatch
    {
        private bool _success;
        private string _fileName;
        private AutomationElement _openButton;
        private AutomationElement _saveButton;
        private AutomationElement _cancelButton;

        public SafariDownloadDialogMatch(AutomationElement dialog)
        {
            if (dialog.GetControlChildrenCount() != 2)
                return;

            var shell = dialog.GetControlFirstChild();
            if (shell == null || shell.Current.ClassName != "WebViewDialogControl")
                return;

            // Child
            var shell2 = shell.GetControlFirstChild();
            if (shell2 == null)
                return;

            // Child
            var shell3 = shell2.GetControlFirstChild();
            if (shell3 == null || shell3.Current.ControlType != ControlType.Custom)
                return;

            // Child
            var shell4 = shell3.GetControlChild(0);
            if (shell4 == null || shell4.Current.ControlType != ControlType.Custom)
                return;

            // Child
            var shell5 = shell3.GetControlChild(1);
            if (shell5 == null || shell5.Current.ControlType != ControlType.Table)
                return;

            var shell6 = shell5.GetControlFirstChild();
            if (shell6 == null)
                return;
            
            // The file name is the first child, of type Text, of the element at index 1 inside the
            // table's first child.
            var downloadText = shell6.GetControlChild(1);
            if (downloadText == null)
                return;

            var fileNameText = downloadText.GetControlFirstChild();
            if (fileNameText == null || fileNameText.Current.ControlType != ControlType.Text)
                return;

            var shell7 = shell3.GetControlChild(2);
            if (shell7 == null || shell7.Current.ControlType != ControlType.Custom)
                return;

            // The buttons are taken by position: index 0 as Open, 1 as Save and 2 as Cancel. If
            // any of them is not a Button, the match ends.
            var openButton = shell7.GetControlChild(0);
            if (openButton == null || openButton.Current.ControlType != ControlType.Button)
                return;

            var saveButton = shell7.GetControlChild(1);
            if (saveButton == null || saveButton.Current.ControlType != ControlType.Button)
                return;

            var cancelButton = shell7.GetControlChild(2);
            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
                return;

            _success = true;
            // Name is read once here, so FileName holds the text as it was at match time and does
            // not follow later changes in the dialog.
            _fileName = fileNameText.Current.Name;
            _openButton = openButton;
            _saveButton = saveButton;
            _cancelButton = cancelButton;
        }

        public bool Success
        {
            get { return _success; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public AutomationElement OpenButton
        {
            get { return _openButton; }
        }

        public AutomationElement SaveButton
        {
            get { return _saveButton; }
        }

        public AutomationElement CancelButton
        {
            get { return _cancelButton; }
        }
    }

    /// <summary>
    /// Makes only two checks: window class SafariOverlappedWindow and a first child of type Window.
    /// No controls are exposed, so callers learn only that the shape fits.
    /// </summary>
    internal class SafariDownloadCompleteDialogMatch
    {
        private bool _success;

        public SafariDownloadCompleteDialogMatch(AutomationElement dialog)
        {
            if (dialog.Current.ClassName != "SafariOverlappedWindow")
                return;

            var shell = dialog.GetControlFirstChild();
            if (shell == null || shell.Current.ControlType != ControlType.Window)
                return;

            _success = true;
        }

        public bool Success
        {
            get { return _success; }
        }
    }

    /// <summary>
    /// Matches a Chrome download panel with exactly four control children. Starting from the first
    /// child, it expects a button, an image and a hyperlink in sequence, and it requires a button
    /// as the last child.
    /// </summary>
    internal class ChromeDownloadInProgressDialogMatch
    {
        private readonly bool _success;

        private readonly AutomationElement _closeButton;
        
        public ChromeDownloadInProgressDialogMatch(AutomationElement dialog)
        {
            // Any exception while counting children counts as no match. The later tree calls are
            // not guarded this way.
            try
            {
                if (dialog.GetControlChildrenCount() != 4)
                    return;
            }
            catch
            {
                return;
            }

            var closeBtn = dialog.GetControlFirstChild();
            if (closeBtn == null || closeBtn.Current.ControlType != ControlType.Button)
                return;
            
            var iconImage = closeBtn.GetControlNextSibling();
            if (iconImage == null || iconImage.Current.ControlType != ControlType.Image)
                return;

            var urlLink = iconImage.GetControlNextSibling();
            if (urlLink == null || urlLink.Current.ControlType != ControlType.Hyperlink)
                return;

            // The exposed CloseButton is the last child, not the first button, even though both
            // must be buttons.
            var closeBtn2 = dialog.GetControlLastChild();
            if (closeBtn2 == null || closeBtn2.Current.ControlType != ControlType.Button)
                return;

            _success = true;
            _closeButton = closeBtn2;
        }

        public bool Success
        {
            get { return _success; }
        }
        
        public AutomationElement CloseButton
        {
            get { return _closeButton; }
        }
    }

    /// <summary>
    /// Uses the same enumeration approach as the file-open match, but finds the Edit under ID 1001,
    /// the same ID the address toolbar uses. Only the window class tells them apart, which is why
    /// every branch tests ClassName as well as the ID.
    /// </summary>
    internal class SaveAsDialogMatch
    {
        private bool _success;
        private Button _saveButton;
        private Button _cancelButton;
        private Window _addressToolbar;
        private Window _fileNameEdit;

        public SaveAsDialogMatch(Window dialog)
        {
            IntPtr windowHandle = dialog.Handle;

            NativeMethods.EnumWindowsProc childProc = delegate(IntPtr handle, int lParam)
                                                      {
                                                          Window w = new Window(handle);
                                                          uint id = NativeMethods.User32.GetWindowLong(handle, (int)WindowLongIndex.GWL_ID);

                                                          if (w.ClassName == "Button" && id == (uint)DlgCtrlId.IDOK)
                                                              _saveButton = new Button(dialog, 1);
                                                          else if (w.ClassName == "Button" && id == (uint)DlgCtrlId.IDCANCEL)
                                                              _cancelButton = new Button(dialog, 2);
                                                          else if (w.ClassName == "ToolbarWindow32" && id == 1001u)
                                                              _addressToolbar = w;
                                                          else if (w.ClassName == "Edit" && id == 1001u)
                                                              _fileNameEdit = w;

                                                          return true;
                                                      };

            NativeMethods.User32.EnumChildWindows(windowHandle, childProc, new IntPtr());

            // Success needs Save, Cancel and the file name edit. The address toolbar is needed
            // only on Vista or later.
            if (_saveButton == null || _cancelButton == null || _fileNameEdit == null)
                return;

            if (Utils.IsVistaOrLater() && _addressToolbar == null)
                return;

            _success = true;
        }

        public bool Success
        {
            get { return _success; }
        }

        public Window FileNameEdit
        {
            get { return _fileNameEdit; }
        }

        public Window AddressToolbar
        {
            get { return _addressToolbar; }
        }

        public Button CancelButton
        {
            get { return _cancelButton; }
        }

        public Button SaveButton
        {
            get { return _saveButton; }
        }
    }

    /// <summary>
    /// Finds the Custom element that holds a Firefox dialog's content. The path it takes through
    /// the tree depends on the browser's major version, and ContainerElement is null whenever that
    /// path breaks.
    /// </summary>
    internal class GenericFirefoxDialogMatch
    {
        private AutomationElement _containerElement;

        public GenericFirefoxDialogMatch(IntPtr windowHandle, Version browserVersion)
        {
            _containerElement = AutomationElement.FromHandle(windowHandle);
            if (_containerElement == null)
                return;

            // Firefox 20 has added more elements
            // We need to traverse them.
            if (browserVersion.Major >= 20)
            {
                // From major version 20 on, the first child that is a Group or Custom element is
                // the starting point. If there is none, the container is cleared so callers see
                // null rather than the window element.
                var child = _containerElement.GetControlFirstChild(e => e.Current.ControlType == ControlType.Group || e.Current.ControlType == ControlType.Custom);
                if (child == null)
                {
                    _containerElement = null;
                    return;
                }

                // The container is that child's first Custom child. If it has none, the first
                // Custom sibling after the child is tried instead and its first Custom child is
                // used, which may still be null.
                _containerElement = child.GetControlFirstChild(e => e.Current.ControlType == ControlType.Custom);
                if (_containerElement == null)
                {
                    _containerElement = child.GetControlNextSibling(e => e.Current.ControlType == ControlType.Custom);
                    if (_containerElement == null)
                        return;

                    _containerElement = _containerElement.GetControlFirstChild(e => e.Current.ControlType == ControlType.Custom);
                }
            }
            else
            {
                // Before version 20 the content sits four Custom levels below the window, each
                // taken as the first Custom child. For example, version 19.0 walks window, Custom,
                // Custom, Custom, Custom, and a null at any level stops the walk with a null
                // container.
                _containerElement = _containerElement.GetControlFirstChild(e => e.Current.ControlType == ControlType.Custom);
                if (_containerElement == null)
                    return;

                _containerElement = _containerElement.GetControlFirstChild(e => e.Current.ControlType == ControlType.Custom);
                if (_containerElement == null)
                    return;

                _containerElement = _containerElement.GetControlFirstChild(e => e.Current.ControlType == ControlType.Custom);
                if (_containerElement == null)
                    return;

                _containerElement = _containerElement.GetControlFirstChild(e => e.Current.ControlType == ControlType.Custom);
            }
        }

        /// <summary>
        /// Null means the expected path was not found for the given handle and version.
        /// </summary>
        public AutomationElement ContainerElement
        {
            get { return _containerElement; }
        }
    }
}
