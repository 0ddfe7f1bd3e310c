/*
 * Recognises a confirm dialog laid out directly under the dialog element. The layout is a Custom
 * element with one child, an optional check box, then two consecutive buttons. The first button is
 * exposed as OkButton and the one after it as CancelButton. Any failed check returns early and
 * leaves Success false.
 */
using System.Windows.Automation;

using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ControlType = System.Windows.Automation.ControlType;
using AutomationProperties = System.Windows.Automation.AutomationProperties;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    /// <summary>
    /// Firefox 84+ Confirm dialog implementation.
    /// </summary>
    class Firefox84ConfirmDialogMatch : IConfirmDialogMatch
    {
        public Firefox84ConfirmDialogMatch(AutomationElement dialog)
        {
            int childrenCount = dialog.GetControlChildrenCount();
            // Three children is content plus two buttons; four allows the check box.
            if (childrenCount < 3 || childrenCount > 4)
                return;

            var firstChild = dialog.GetControlFirstChild();
            if (firstChild == null ||
                firstChild.Current.ControlType != ControlType.Custom ||
                firstChild.GetControlChildrenCount() != 1)
                return;

            var nextSibling = firstChild.GetControlNextSibling();
            // Stepping past a check box lets one code path serve both layouts, so nextSibling ends
            // up on the first button either way.
            if (nextSibling != null && nextSibling.Current.ControlType == ControlType.CheckBox)
                nextSibling = nextSibling.GetControlNextSibling();

            if (nextSibling == null ||
                nextSibling.Current.ControlType != ControlType.Button)
                return;

            // The name btn1 holds the second button, which is assigned to CancelButton below.
            var btn1 = nextSibling.GetControlNextSibling();
            if (btn1 == null ||
                btn1.Current.ControlType != ControlType.Button)
                return;

            Success = true;
            OkButton = nextSibling;
            CancelButton = btn1;
        }
        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public bool Success { get; private set; }
    }
}
