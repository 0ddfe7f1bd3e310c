using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// This class represents a match against the native confirm dialog displayed in Chrome (x.x.x.x version 77.x.x.x)
    /// Because we cannot be sure that the message displayed in the confirm dialog is actually a confirm message, we are going to 
    /// represent all confirm dialogs as IConfirmDialogMatch and all alert dialogs as IAlertDialogMatch.
    /// </summary>
    internal class Chrome77ConfirmDialogMatch : IConfirmDialogMatch
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dialog"></param>
        public Chrome77ConfirmDialogMatch(AutomationElement dialog)
        {
            // Chrome 77 has no Chrome_WidgetWin_ check; the walk starts at the last Pane child of
            // the dialog.
            try
            {
                // There is a known issue when defining a native confirm dialog match with this class
                // if there are multiple matches for it, only the first one is used to click the OK button

                /*
                    Alert window

                    Pane
                        Pane (a)
                        Pane (b)
                            #32770
                
                    ↑ wrapping element(b) of the dialog element
                */
                var b = dialog.GetControlLastChild(c => c.Current.ControlType == ControlType.Pane);

                if (b == null)
                {
                    return;
                }

                if (b.GetControlChildrenCount() != 2)
                {
                    return;
                }

                /*
                    Alert window
                        Pane (a)
                        Pane
                            #32770
                    
                    ↑ wrapping element(a) of the dialog element
                 */
                var a = b.GetControlLastChild();

                // a holds the message content first and the button row last, so it needs exactly
                // two children.
                if (a == null || a.GetControlChildrenCount() != 2)
                {
                    return;
                }

                /*
                     Alert window
                         Pane
                            Pane (c)
                                #32770

                     ↑ wrapping element(c) of the message content
                */
                var c = a.GetControlFirstChild();

                if (c == null)
                {
                    return;
                }

                // content could contain text and checkbox
                if (c.GetControlChildrenCount() == 3)
                {
                    // checkbox child
                    var ch = c.GetControlChild(2u);
                    // A null third child is accepted here without the checkbox check.
                    if (ch != null && ch.Current.ControlType != ControlType.CheckBox)
                    {
                        return;
                    }
                }
                else if (c.GetControlChildrenCount() != 1)
                {
                    return;
                }

                /*
                     Alert window
                         Pane
                            Pane
                                #32770
                                Pane (d)
                
                     ↑ wrapping element(d) of the dialog element
                */
                var d = a.GetControlLastChild();

                // Exactly two buttons in the row mark a confirm; an alert row holds one.
                if (d == null || d.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var okButton = d.GetControlFirstChild();

                if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                {
                    return;
                }

                // OkButton is the first button of the row, CancelButton the last one.
                Success = true;
                OkButton = okButton;
                CancelButton = d.GetControlLastChild();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // if the native dialog is closed while the match is iterating through its elements
            }
        }

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        public bool Success { get; private set; }
    }
}
