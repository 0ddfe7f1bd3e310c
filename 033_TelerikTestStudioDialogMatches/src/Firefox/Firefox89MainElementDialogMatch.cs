/*
 * Finds the element that holds a dialog's content inside a container by descending through unnamed
 * group or custom elements. It takes the first unnamed group or custom child, then that element's
 * first visible unnamed custom child, then its first unnamed custom child. It then moves to the
 * next unnamed custom sibling and finally takes that element's first custom child that has a name.
 * A null container or any missing step returns early, leaving Success false and DialogElement
 * null.
 */
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.Common.Extensions;


namespace Telerik.TestStudio.DialogMatches.Firefox
{
    class Firefox89MainElementDialogMatch : IMainElementDialogMatch
    {
        public Firefox89MainElementDialogMatch(AutomationElement containerElement)
        {
            if (containerElement == null)
            {
                return;
            }

            AutomationElement el1 = containerElement.GetControlFirstChild(child =>  (child.Current.ControlType == ControlType.Group || child.Current.ControlType == ControlType.Custom) && string.IsNullOrEmpty(child.Current.Name));
            if (el1 == null)
            {
                return;
            }

            // Offscreen children are passed over only at this step, so a hidden unnamed custom
            // element ahead of a visible one is not chosen.
            AutomationElement el2 = el1.GetControlFirstChild(child => !child.Current.IsOffscreen && child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
            if (el2 == null)
            {
                return;
            }

            el2 = el2.GetControlFirstChild(child => child.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(child.Current.Name));
            if (el2 == null)
            {
                return;
            }

            el2 = el2.GetControlNextSibling(sibling => sibling.Current.ControlType == ControlType.Custom && string.IsNullOrEmpty(sibling.Current.Name));
            if (el2 == null)
            {
                return;
            }

            // The last step reverses the name test: the dialog element is the first custom child
            // that does carry a name.
            el2 = el2.GetControlFirstChild(sibling => sibling.Current.ControlType == ControlType.Custom && !string.IsNullOrEmpty(sibling.Current.Name));
            if (el2 == null)
            {
                return;
            }

            DialogElement = el2;
            Success = true;
        }

        public bool Success { get; private set; }

        public AutomationElement DialogElement { get; private set; }
    }
}
