/*
 * Recognises an alert dialog whose controls sit directly under the dialog rather than inside a
 * container. The first child must be a Custom element with exactly one child, optionally followed
 * by a check box. The last child must be a Button, which becomes OkButton. The switch validates
 * the leading children by count, then one shared check handles the button, and any failed check
 * returns early with Success false.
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
    /// Firefox 84+ Alert dialog implementation.
    /// </summary>
    class Firefox84AlertDialogMatch : IAlertDialogMatch
    {
        public Firefox84AlertDialogMatch(AutomationElement dialog)
        {
            // Two children means content element and button, while three means content element,
            // check box and button; any other count is rejected in the default branch.
            int childrenCount = dialog.GetControlChildrenCount();
            AutomationElement firstChild;
            switch (childrenCount)
            {
                // The single child of the Custom element must exist, but it is not inspected
                // further.
                case 2:
                    firstChild = dialog.GetControlFirstChild();
                    if (firstChild == null ||
                        firstChild.Current.ControlType != ControlType.Custom ||
                        firstChild.GetControlChildrenCount() != 1)
                        return;
                    break;
                case 3:
                    firstChild = dialog.GetControlFirstChild();
                    if (firstChild == null ||
                        firstChild.Current.ControlType != ControlType.Custom ||
                        firstChild.GetControlChildrenCount() != 1)
                        return;

                    var nextSibling = firstChild.GetControlNextSibling();
                    if (nextSibling == null ||
                        nextSibling.Current.ControlType != ControlType.CheckBox)
                        return;
                    break;
                default:
                    return;
            }
            // The button is taken from the end rather than by position, so it works for both
            // counts; with two children it is the child right after the Custom element.
            var lastChild = dialog.GetControlLastChild();
            if (lastChild == null ||
                lastChild.Current.ControlType != ControlType.Button)
                return;
            Success = true;
            OkButton = lastChild;
        }
        public AutomationElement OkButton { get; private set; }
        public bool Success { get; private set; }
    }
}
