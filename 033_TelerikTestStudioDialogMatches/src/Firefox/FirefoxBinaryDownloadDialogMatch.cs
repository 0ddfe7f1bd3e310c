/*
 * Recognises a download dialog by its window class and fixed child positions, and exposes its save
 * and cancel buttons. The dialog's children at indices 7, 8 and 9 must be text, a button and a
 * button. A match sets SaveButton and CancelButton, and any mismatch returns early with Success
 * false.
 */
using System.Windows.Automation;

using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ControlType = System.Windows.Automation.ControlType;
using AutomationProperties = System.Windows.Automation.AutomationProperties;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    /// <summary>
    /// Firefox binary download dialog implementation.
    /// </summary>
    internal class FirefoxBinaryDownloadDialogMatch : IDownloadDialogMatch
    {
        public FirefoxBinaryDownloadDialogMatch(AutomationElement dialog)
        {
            // Only windows of this class are considered; any other class name rejects the match
            // before any child lookup.
            if (dialog.Current.ClassName != "MozillaDialogClass")
                return;

            // Children are addressed by absolute index. A control added or removed earlier in the
            // list shifts these positions, and the type checks then fail.
            var textCaption = dialog.GetControlChild(7);
            if (textCaption == null || textCaption.Current.ControlType != ControlType.Text)
                return;

            var saveButton = dialog.GetControlChild(8);
            if (saveButton == null || saveButton.Current.ControlType != ControlType.Button)
                return;

            var cancelButton = dialog.GetControlChild(9);
            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
                return;

            Success = true;
            SaveButton = saveButton;
            CancelButton = cancelButton;
        }

        public AutomationElement OkButton { get; private set; }
        public AutomationElement SaveButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }

        public bool Success
        {
            get;
            private set;
        }
    }
}
