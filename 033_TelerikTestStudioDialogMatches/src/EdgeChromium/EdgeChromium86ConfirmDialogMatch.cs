/*
 * Recognises a simple confirm dialog from its UI Automation subtree and exposes its two buttons.
 * The constructor first optionally steps from an outer Chrome_WidgetWin_ window into its RootView
 * child. It then walks pane, content container, instructions area and button row, checking exact
 * child counts at each level. Any mismatch returns with Success false. A COMException from an
 * element that vanishes during the walk is caught and also leaves Success false. Success, OkButton
 * and CancelButton are set only after every check passes.
 */
using System;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium86ConfirmDialogMatch : IConfirmDialogMatch
    {
        public EdgeChromium86ConfirmDialogMatch(AutomationElement dialog)
        {
            try
            {
                if (dialog == null)
                {
                    return;
                }

                var rootElement = dialog;
                //some EdgeChromium versions have additional container as root to the tree
                if (
                    rootElement.Current.ClassName.StartsWith("Chrome_WidgetWin_")
                    )
                {
                    // The wrapper must have one or two children. Its last child becomes the new
                    // root only when its class name is RootView; otherwise the walk continues from
                    // the wrapper itself.
                    var count = rootElement.GetControlChildrenCount();

                    if (count != 1 && count != 2)
                    {
                        return;
                    }

                    var root = rootElement.GetControlLastChild();

                    if (root.Current.ClassName.Equals("RootView"))
                    {
                        rootElement = rootElement.GetControlLastChild();
                    }
                }

                // The last Pane child must have exactly two children. Its last child holds the
                // instructions first and the button row last, and must also have exactly two
                // children.
                var container = rootElement.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);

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
                // The instructions element has either one child, or two where the second (index 1)
                // must be a CheckBox. A null second child passes, and any other count rejects.
                if (instructionsLabel.GetControlChildrenCount() == 2)
                {
                    var checkBox = instructionsLabel.GetControlChild(1);
                    if (checkBox != null && checkBox.Current.ControlType != ControlType.CheckBox)
                    {
                        return;
                    }
                }
                else if (instructionsLabel.GetControlChildrenCount() != 1)
                {
                    return;
                }

                // A second child of the instruction text's first child that is an Edit box marks a
                // dialog that takes text input, so it is rejected. A null result here lets the
                // match continue.
                var maybeEditLabel = instructionsLabel.GetControlFirstChild().GetControlChild(1);

                if (maybeEditLabel != null
                    && maybeEditLabel.Current.ControlType == ControlType.Edit
                    )
                {
                    return;
                }

                var buttonsContainer = labelsContainer.GetControlLastChild();

                if (buttonsContainer == null || buttonsContainer.GetControlChildrenCount() != 2)
                {
                    return;
                }

                // The button row must have two children. The first must itself be a Button, and
                // the last is taken as Cancel without a type check.
                var buttonsHolder = buttonsContainer.GetControlFirstChild();

                if (buttonsHolder == null || buttonsHolder.Current.ControlType != ControlType.Button)
                {
                    return;
                }

                // The first button is OK and the second button is Cancel.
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
