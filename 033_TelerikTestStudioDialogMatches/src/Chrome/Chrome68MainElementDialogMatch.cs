/*
 * Finds the element that serves as the main Chrome window's dialog area. It first walks a fixed
 * path under a child named "Google Chrome". If that path fails, it falls back to the container's
 * last Custom-typed child. Success and DialogElement are set together, and only when one of the
 * two paths yields an element.
 */
using System;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// This match represents a match against the main Chrome (x64 version 68) window.
    /// </summary>
    internal class Chrome68MainElementDialogMatch: IMainElementDialogMatch
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="containerElement"></param>
        public Chrome68MainElementDialogMatch(AutomationElement containerElement)
        {
            if (containerElement == null)
            {
                return;
            }

            // The structural path is tried first; the fallback block below runs only when it
            // returns null.
            var downloadsContainer = GetDownloadInProgressElement(containerElement);
            if (downloadsContainer == null)
            {
                var customElements = containerElement.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty,ControlType.Custom));

                // FindAll looks at direct children only; with no Custom child there is nothing to
                // fall back to, so Success stays false.
                if (customElements.Count < 1)
                {
                    return;
                }

                downloadsContainer = containerElement.GetControlLastChild(el=>el.Current.ControlType == ControlType.Custom);

                if (downloadsContainer == null)
                {
                    return;
                }
            }
            DialogElement = downloadsContainer;
            Success = true;
        }

        #region IMainElementDialogMatch implementation

        public bool Success { get; private set; }

        public AutomationElement DialogElement { get; private set; }
        #endregion

        /// <summary>
        /// Walks the "Google Chrome" child, then its last child, then that child's last child,
        /// which must be Custom and whose own last child must be a Button or Custom. It returns the
        /// Custom element (el3), not the button, and returns null at the first mismatch.
        /// </summary>
        private AutomationElement GetDownloadInProgressElement(AutomationElement mainWindow)
        {
            var customParent =
                mainWindow.GetControlFirstChild(ch => ch.Current.Name == "Google Chrome");

            if (customParent == null)
            {
                return null;
            }

            var firstTitleBar = customParent.GetControlLastChild();

            if (firstTitleBar == null)
            {
                return null;
            }

            var el3 = firstTitleBar.GetControlLastChild();

            if (el3 == null || el3.Current.ControlType != ControlType.Custom)
            {
                return null;
            }

            var el4 = el3.GetControlLastChild();

            if (el4 == null)
            {
                return null;
            }

            if (el4.Current.ControlType != ControlType.Button &&
                el4.Current.ControlType != ControlType.Custom)
            {
                return null;
            }

            return el3;
        }
    }
}
