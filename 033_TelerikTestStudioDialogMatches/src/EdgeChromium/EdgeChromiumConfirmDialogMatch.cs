/*
 * Recognises a simple confirm dialog in which the dialog element itself holds the content pane,
 * and exposes OK and Cancel. The walk goes from the last Pane child, to its last child, to the
 * instructions (first) and the button row (last), requiring exact child counts. Any mismatch
 * returns with Success false. A COMException from an element that disappears mid-walk also ends
 * with no match.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromiumConfirmDialogMatch : IConfirmDialogMatch
    {
        public EdgeChromiumConfirmDialogMatch(AutomationElement dialog)
        {
            try
            {
                var container = dialog.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);

                // The pane must have exactly two children, and its last one must also have exactly
                // two.
                if (container == null || container.GetControlChildrenCount() != 2)
                {
                    //right now we are matching only simple javascript alert and confirm dialogs
                    return;
                }

                var labelsContainer = container.GetControlLastChild();

                if (labelsContainer == null || labelsContainer.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var instructionsLabel = labelsContainer.GetControlFirstChild();
                if (instructionsLabel == null)
                {
                    return;
                }

                // With three children, the third (zero-based index 2) must be a CheckBox, and a
                // null there still passes. With one child there is no checkbox. Any other count
                // rejects the dialog.
                if (instructionsLabel.GetControlChildrenCount() == 3)
                {
                    var checkBox = instructionsLabel.GetControlChild(2);
                    if (checkBox != null && checkBox.Current.ControlType != ControlType.CheckBox)
                    {
                        return;
                    }
                }
                else if (instructionsLabel.GetControlChildrenCount() != 1)
                {
                    return;
                }

                // When the instruction text's first child has an Edit as its second child, the
                // dialog accepts typed input and is not treated as a confirm dialog.
                var editLabel = instructionsLabel.GetControlFirstChild().GetControlChild(1);

                if (editLabel != null
                    && editLabel.Current.ControlType == ControlType.Edit
                    )
                {
                    return;
                }

                var buttonsContainer = labelsContainer.GetControlLastChild();

                if (buttonsContainer == null || buttonsContainer.GetControlChildrenCount() != 2)
                {
                    return;
                }

                // The first child of the button row must be a Button and becomes OkButton.
                var buttonsHolder = buttonsContainer.GetControlFirstChild();

                if (buttonsHolder == null || buttonsHolder.Current.ControlType != ControlType.Button)
                {
                    return;
                }

                // CancelButton is the last of the two children of the buttons container.
                Success = true;
                OkButton = buttonsHolder;
                CancelButton = buttonsContainer.GetControlLastChild();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                //cannot do much about unavailable element
            }
        }

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public bool Success { get; private set; }
    }
}
