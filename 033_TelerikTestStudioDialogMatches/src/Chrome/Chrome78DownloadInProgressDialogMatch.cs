using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// This class represents a match against the native download dialog displayed in Chrome (x.x.x.x version 50.x.x.x)
    /// </summary>
    internal class Chrome78DownloadInProgressDialogMatch : IDownloadDialogMatch
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dialog"></param>
        public Chrome78DownloadInProgressDialogMatch(AutomationElement dialog)
        {
            // There is an inconsistency in this dialog matching. This dialog does not have ClassName and
            // LocalizedControlType being Chrome_WidgetWin_1 and window respectively.
            // In order to make this native dialog match work at times when it doesn't have Chrome_WidgetWin_1/window properties, 
            // please make sure that you do not check dialogs based on Name or ClassName but solely based on the structure of the element.
            // add additional check check(how many children the element has )

            try
            {
                // Any exception while counting children, not only COMException, makes this a
                // failed match.
                var childrenCount = dialog.GetControlChildrenCount();

                // Three or four top-level children fit the download bar; any other count is
                // rejected before the walk.
                if (childrenCount != 3 && childrenCount != 4)
                {
                    return;
                }
            }
            catch
            {
                return;
            }

            /* (f)
                Pane <-----------------------------------------(f)
                  Header
                  Pane 
                    Pane 
                      Custom
                        Pane              <--------------------------(b)
                            Button
                  #32770 (b) <------------------------------------(c)
                  Button <----------------------------------------(d)
                  ...
            */
            
            var b = dialog.GetControlFirstChild();

            // The first child must be Custom with a Button as its own first child.
            if (b == null || b.Current.ControlType != ControlType.Custom)
            {
                return;
            }


            var c = b.GetControlFirstChild();

            if (c == null || c.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // Both buttons must be the next siblings after b, in this order.
            var d = b.GetControlNextSibling();
            if (d == null || d.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var h = d.GetControlNextSibling();

            if (h == null || h.Current.ControlType != ControlType.Button)
            {
                return;
            }
           
            // OK and Cancel both point at the third button h, so using either one presses the same
            // control. SaveButton is never set.
            Success = true;
            OkButton = h;
            CancelButton = h;
        }

        #region IDownloadDialogMatch

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        public AutomationElement SaveButton { get; private set; }

        public bool Success { get; private set; }

        #endregion
    }
}
