/*
 * Holds matchers for alert, confirm and download-in-progress dialogs. Each constructor takes the
 * dialog's automation element and walks a fixed child layout. Any mismatch returns early, leaving
 * Success false and the buttons null. A full match sets Success and the matched buttons at the
 * end. The confirm matcher also ignores COMException thrown while the window goes away, and the
 * download matcher returns quietly if counting the dialog's children throws.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// Expects a Custom container whose first child has two or three children and whose last child
    /// has two children. The last of those must wrap exactly one Button, which becomes OkButton.
    /// </summary>
    internal class ChromeAlertDialogMatch : IAlertDialogMatch
    {
        #region Constructors

        public ChromeAlertDialogMatch(AutomationElement dialog)
        {
            var container = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom);
            if (container == null)
            {
                return;
            }

            var customHolder = container.GetControlFirstChild();
            if (customHolder == null)
            {
                return;
            }

            // Either two or three children pass; any other count, such as one or four, rejects the
            // dialog.
            int containerCount = customHolder.GetControlChildrenCount();
            if (containerCount != 2 && containerCount != 3)
            {
                return;
            }

            // The button holder is the last child of the container itself, not of customHolder.
            var buttonHolder = container.GetControlLastChild();
            if (buttonHolder == null)
            {
                return;
            }

            if (buttonHolder.GetControlChildrenCount() != 2)
            {
                return;
            }

            var button = buttonHolder.GetControlLastChild();
            if (button == null)
            {
                return;
            }

            if (button.GetControlChildrenCount() != 1)
            {
                return;
            }

            // The real Button sits one level below the holder's last child, inside a wrapper that
            // has exactly one child.
            var button1 = button.GetControlFirstChild();
            if (button1 == null ||button1.Current.ControlType != ControlType.Button)
            {
                return;
            }

            this.Success = true;
            this.OkButton = button1;
        }

        #endregion //Constructors

        #region Properties

        public AutomationElement OkButton { get; private set; }
        public bool Success { get; private set; }

        #endregion //Properties
    }

    /// <summary>
    /// Matches a confirm dialog; the first of the two buttons becomes OkButton and the last
    /// becomes CancelButton.
    /// </summary>
    internal class ChromeConfirmDialogMatch : IConfirmDialogMatch
    {
        #region Properties

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public bool Success { get; private set; }

        #endregion //Properties

        #region Constructors

        public ChromeConfirmDialogMatch(AutomationElement dialog)
        {
            try
            {
                var container = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom);
                if (container == null)
                {
                    return;
                }

                // The container must have exactly two children; the last one is the view port
                // holding content and buttons.
                int containerChildren = container.GetControlChildrenCount();
                if (containerChildren != 2)
                {
                    return; // this is unwanted chrome dialog
                }

                var viewPort = container.GetControlLastChild();
                if (viewPort == null || viewPort.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var contentPane = viewPort.GetControlFirstChild();
                if (contentPane == null)
                {
                    return;
                }

                // The content pane passes with one child, or with three children if the third
                // (index 2) is a CheckBox. Any other count fails; for example, two children return
                // without a match.
                if (contentPane.GetControlChildrenCount() == 3)
                {
                    var checkBox = contentPane.GetControlChild(2);
                    if (checkBox != null && checkBox.Current.ControlType != ControlType.CheckBox)
                    {
                        return;
                    }
                }
                else if (contentPane.GetControlChildrenCount() != 1)
                {
                    return;
                }

                var buttonPane = viewPort.GetControlLastChild();
                if (buttonPane == null || buttonPane.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var okButton = buttonPane.GetControlFirstChild();
                if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                {
                    return;
                }

                this.Success = true;
                this.OkButton = okButton;
                // CancelButton is the last of the pane's two children, so it is a different
                // element from OkButton; its control type is not checked.
                this.CancelButton = buttonPane.GetControlLastChild();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // Ignore specific exceptions for when the window is destroyed / closed while we are looking for parts of it.
            }
        }

        #endregion //Constructors
    }

    /// <summary>
    /// Expects a dialog with three or four children whose first child is a Button that contains a
    /// Button. Two more Button siblings follow the first, and the last of them is used as both OK
    /// and Cancel.
    /// </summary>
    internal class ChromeDownloadInProgressDialogMatch : IDownloadDialogMatch
    {
        #region Properties

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public AutomationElement SaveButton { get; private set; }
        public bool Success { get; private set; }

        #endregion //Properties

        #region Constructors

        public ChromeDownloadInProgressDialogMatch(AutomationElement dialog)
        {
            try
            {
                // Any exception while counting children is caught below and ends the match with
                // Success false.
                int dialogChildCount = dialog.GetControlChildrenCount();
                // In OlderChrome 31 (survives 33+) are 4 but in 34 (survives 41+) are 3
                if (dialogChildCount != 3 && dialogChildCount != 4)
                {
                    return;
                }
            }
            catch
            {
                return;
            }

            #region Find Buttons Chrome34+
            var first = dialog.GetControlFirstChild();
            if (first == null
                || first.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // The nested button is only checked for its type; it is not stored.
            var second = first.GetControlFirstChild();
            if (second == null
                || second.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var third = first.GetControlNextSibling();
            if (third == null
                || third.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // The OK button is two siblings after the first: first, then third, then okButton.
            var okButton = third.GetControlNextSibling();
            if (okButton == null
                || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            this.Success = true;
            this.OkButton = okButton;
            this.CancelButton = okButton; //same buttons in this chrome version
            #endregion
        }

        #endregion //Constructors
    }
}
