using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// This class represents a match against the native confirm dialog displayed in Chrome (x.x.x.x version 86.x.x.x)
    /// Because we cannot be sure that the message displayed in the confirm dialog is actually a confirm message, we are going to 
    /// represent all confirm dialogs as IConfirmDialogMatch and all alert dialogs as IAlertDialogMatch.
    /// </summary>
    internal class Chrome86ConfirmDialogMatch : IConfirmDialogMatch
    {
        /// <summary>
        /// Each failed check returns early and leaves Success false, so a caller must test Success
        /// before using OkButton or CancelButton.
        /// </summary>
        public Chrome86ConfirmDialogMatch(AutomationElement dialog)
        {
            // COMException is swallowed, so a dialog that closes part way through the walk yields
            // a failed match and not an exception.
            try
            {
                // There is a known issue when defining a native confirm dialog match with this class
                // if there are multiple matches for it, only the first one is used to click the OK button

                if (dialog == null)
                {
                    // A null dialog gives a failed match rather than a NullReferenceException.
                    return;
                }

                /*
                    Chrome_WidgetWin_1
                    Pane
                        Pane
                            #32770
                
                    ↑wrapping element(a) is a window with ClassName that is starting from Chrome_WidgetWin_
                */
                if (dialog.Current.ClassName.StartsWith("Chrome_WidgetWin_"))
                {
                    var childrenCount = dialog.GetControlChildrenCount();

                    // Only a Chrome_WidgetWin_ window is limited to one or two children; a window
                    // with any other class name skips this count and goes straight to the pane
                    // walk.
                    if (childrenCount != 1 && childrenCount != 2)
                    {
                        return;
                    }
                }
                /*
                     Alert window
                         Pane (a)
                            Pane (c)
                                #32770
                
                     ↑ wrapping element(a)
                 */
                var a = dialog.GetControlLastChild(c => c.Current.ControlType == ControlType.Pane);

                if (a == null)
                {
                    return;
                }

                // The outer pane must hold exactly two children, and the content wrapper is taken
                // as the last of them.
                if (a.GetControlChildrenCount() != 2)
                {
                    return;
                }

                /*
                    Alert window
                        Pane
                            Pane (c)
                                #32770
                    
                    ↑ wrapping element(c) of the dialog element
                 */
                var c = a.GetControlLastChild();

                // c must hold exactly two children: the message part first and the button row
                // last.
                if (c == null || c.GetControlChildrenCount() != 2)
                {
                    return;
                }

                /*
                     Alert window
                         Pane
                            Pane (e)
                                #32770

                     ↑ wrapping element(e) of the dialog element
                */
                var e = c.GetControlFirstChild();

                if (e == null)
                {
                    return;
                }

                // This means there's checkbox inside
                if (e.GetControlChildrenCount() == 2)
                {
                    // With two children, the second must be a checkbox. A null second child is
                    // still accepted.
                    var elem2 = e.GetControlChild(1);

                    if (elem2 != null && elem2.Current.ControlType != ControlType.CheckBox)
                    {
                        return;
                    }
                }
                else if (e.GetControlChildrenCount() != 1)
                {
                    // Zero or three or more content children mean this is not a confirm dialog.
                    return;
                }

                // elem at 0 index is label with dialog content
                // elem at 1 index is checkbox (optional)

                var elem = e.GetControlFirstChild().GetControlChild(1u);

                if (elem != null)
                {
                    if (elem.Current.ControlType == ControlType.Edit)
                    {
                        // An Edit as the second element means a prompt dialog, so it is rejected
                        // here and left to the prompt match.
                        return;
                    }
                }

                /*
                     Alert window
                         Pane
                            Pane
                                #32770
                                Pane (d)

                     ↑ wrapping element(d) of the dialog element
                */
                var d = c.GetControlLastChild();

                // The button row needs exactly two buttons, which tells a confirm apart from a
                // one-button alert.
                if (d == null || d.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var okButton = d.GetControlFirstChild();

                if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                {
                    return;
                }

                // Success is set only after every structural check has passed.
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
