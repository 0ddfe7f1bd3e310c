/*
 * Recognises an alert dialog by walking its UI Automation tree and checking the shape of its
 * control children. The dialog must hold one container whose children are either message text plus
 * a button, or message text, a second text or check box, and a button. Each failed check returns
 * from the constructor early, leaving Success false and OkButton null. Only a full match sets
 * both, so callers should read Success before using OkButton.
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
    /// Firefox 50+ Alert dialog implementation.
    /// </summary>
    class Firefox50AlertDialogMatch : IAlertDialogMatch
    {
        public Firefox50AlertDialogMatch(AutomationElement dialog)
        {
            // The dialog must wrap everything in exactly one container; any other count means a
            // different layout.
            if (dialog.GetControlChildrenCount() != 1)
                return;

            AutomationElement containerChild = dialog.GetControlChild(0);
            if (containerChild == null)
                return;

            int childrenCount = containerChild.GetControlChildrenCount();
            // Two children means text then button, and three allows a text or check box in the
            // middle; every other count rejects the dialog in the default branch.
            switch (childrenCount)
            {
                case 2:
                    if (containerChild.GetControlChild(0).Current.ControlType != ControlType.Text)
                        return;
                    break;
                case 3:
                    if (containerChild.GetControlChild(0).Current.ControlType != ControlType.Text ||
                        (containerChild.GetControlChild(1).Current.ControlType != ControlType.Text && containerChild.GetControlChild(1).Current.ControlType != ControlType.CheckBox))
                        return;
                    break;
                default:
                    return;
            }
            // The last child is taken as the OK button for either count, so the switch only
            // validates the children before it.
            var okButton = containerChild.GetControlLastChild();
            if (okButton == null ||
                okButton.Current.ControlType != ControlType.Button)
                return;
            Success = true;
            OkButton = okButton;
        }
        public AutomationElement OkButton { get; private set; }
        public bool Success { get; private set; }
    }
}
