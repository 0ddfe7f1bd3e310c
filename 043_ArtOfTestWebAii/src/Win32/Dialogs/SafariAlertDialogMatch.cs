/*
 * Recognizes a Safari alert by walking down from a dialog element that has exactly two control
 * children, and keeps the button found at the end of that path. Success and OkButton are set only
 * when every step matches.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class SafariAlertDialogMatch
    {
        private readonly bool _success;
        private AutomationElement _okButton;

        public SafariAlertDialogMatch(AutomationElement dialog)
        {
            if (dialog.GetControlChildrenCount() != 2) return;
            // The first child must have the class name WebViewDialogControl; from it the path goes
            // to its first child, then that element's first child, then that element's last child.
            AutomationElement child = dialog.GetControlFirstChild();

            //  +-+-+-+-+OPEN LINK IN PLUGIN DIALOG+-+-+-+-+
            //  | DialogControl container                  |
            //  |    Result Control                        |
            //  |   +-+-+Result Window+-+-+                |  <--- This code runs
            //  |   |    Root Window    |                  |      only for Alert dialogs.
            //  |   +-+-+-+-+-+-+-+-+-+-+                  |
            //  |    MessageContainer                      |
            //  |                                          |
            //  |     +-+-+OK BUTTON CONTAINER+-+-+        |
            //  |     | AutomationElement Type = Button]   |
            //  |     +-+-+-+-+-+-+-+-+-+-+-+-+-+-+        |
            //  +-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
            if (child == null || child.Current.ClassName != "WebViewDialogControl") return;
            child = child.GetControlFirstChild();
            if (child == null) return;
            child = child.GetControlFirstChild();
            if (child == null) return;
            child = child.GetControlLastChild();
            // The element reached must have exactly one control child, which is taken as the
            // button and must have the Button control type.
            if (child == null || child.GetControlChildrenCount() != 1) return;

            AutomationElement button = child.GetControlLastChild();
            if (button.Current.ControlType != ControlType.Button) return;
            
            _success = true;
            _okButton = button;
        }

        public bool Success
        {
            get { return _success; }
        }

        public AutomationElement OkButton
        {
            get { return _okButton; }
        }
    }
}
