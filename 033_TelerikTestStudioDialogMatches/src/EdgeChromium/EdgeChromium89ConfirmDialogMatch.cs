/*
 * Recognises a browser confirm dialog in a UI Automation tree and finds its OK and Cancel buttons.
 * The constructor may first step from a top-level Chrome widget window into its RootView child. It
 * then follows a chain of panes to a content area and a two-button row, and rejects the match when
 * the content area holds a visible edit box. Every step returns early on a mismatch. A
 * COMException thrown during the walk is swallowed, so the constructor does not pass it on to the
 * caller.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Runtime.InteropServices;
using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium89ConfirmDialogMatch :
        IConfirmDialogMatch
    {

        #region Constructors

        /// <summary>
        /// Initializes
        /// </summary>
        /// <param name="dialog">Dialog element</param>
        public EdgeChromium89ConfirmDialogMatch(AutomationElement dialog)
        {
            try
            {
                //First part is matching the matches chain
                if (dialog == null)
                {
                    return;
                }
                var mainDialogProcessed = dialog;

                // When the element is the whole widget window, it must have one or two children.
                // If its last child has class name RootView, the walk continues from that child;
                // otherwise it continues from the window itself.
                if (mainDialogProcessed.Current.ClassName.StartsWith("Chrome_WidgetWin_"))
                {
                    var childrenCount = mainDialogProcessed.GetControlChildrenCount();
                    if (childrenCount != 1 && childrenCount != 2)
                    {
                        return;
                    }
                    if (mainDialogProcessed.GetControlLastChild().Current.ClassName.Equals("RootView"))
                    {
                        mainDialogProcessed = mainDialogProcessed.GetControlLastChild();
                    }
                }

                // The walk starts at the last Pane child, which must have exactly two children.
                // The last of those must again have exactly two.
                var dialogLevel1 = mainDialogProcessed.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);
                //If the match fails at this point, we move on to the next dialog match call
                if (dialogLevel1 == null || dialogLevel1.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var dialogLevel2 = dialogLevel1.GetControlLastChild();
                if (dialogLevel2 == null || dialogLevel2.GetControlChildrenCount() != 2)
                {

                    return;
                }

                var dialogLevel3 = dialogLevel2.GetControlFirstChild();
                if (dialogLevel3 == null)
                {

                    return;
                }

                // The content area may hold one, two or three children. With three, the last one
                // must be a CheckBox if it is present. Any other count, such as 0 or 4, ends the
                // match.
                var childrenCountLevel3 = dialogLevel3.GetControlChildrenCount();

                if (childrenCountLevel3 == 3)
                {
                    var checkboxControl = dialogLevel3.GetControlLastChild();
                    if (checkboxControl != null)
                    {
                        if (checkboxControl.Current.ControlType != ControlType.CheckBox)
                        {
                            return;
                        }
                    }
                }
                else if (!(childrenCountLevel3 == 1 || childrenCountLevel3 == 2))
                {
                    return;
                }


                // The second child of the content area's first child is inspected. If it is an
                // Edit control with a non-empty bounding rectangle, the match is rejected. An Edit
                // with an empty rectangle, or any other control in that position, does not block
                // the match.
                var browserDialogMessageControl = dialogLevel3.GetControlFirstChild().GetControlChild(1);
                if (browserDialogMessageControl != null && browserDialogMessageControl.Current.ControlType == ControlType.Edit)
                {
                    if (browserDialogMessageControl.Current.BoundingRectangle.IsEmpty == false)
                    {
                        return;
                    }
                }

                // The button row is the last child of dialogLevel2 and must have exactly two
                // children. The first must be a Button, and the last is taken as CancelButton.
                var dialogLevel4 = dialogLevel2.GetControlLastChild();
                if (dialogLevel4 == null || dialogLevel4.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var okButton = dialogLevel4.GetControlFirstChild();
                if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                {
                    return;
                }

                // The first button is OK and the second button is Cancel.
                Success = true;
                OkButton = okButton;
                CancelButton = dialogLevel4.GetControlLastChild();
            }
            catch (COMException )
            { 
            }
        }
        #endregion

        #region IConfirmDialogMatch Implementation
        
        public AutomationElement OkButton
        {
            get; private set;
        }

        /// <summary>
        /// The second button of the button row
        /// </summary>
        public AutomationElement CancelButton
        {
            get; private set;
        }
        #endregion

        #region IAutomationElementDialogMatch Implementation

        public bool Success
        {
            get; private set;
        }
        #endregion

    }
}
