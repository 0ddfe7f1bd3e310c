/*
 * Finds the element holding a dialog's content inside a container by descending a fixed path of
 * unnamed Group or Custom elements. The path runs from the first unnamed Group or Custom child to
 * its first visible unnamed Custom child. From there it takes that element's first unnamed Custom
 * child, then the next unnamed Custom sibling after it. Each step returns early on null, so
 * DialogElement and Success are set together only when the whole path resolves.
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
    /// Firefox 60 Correct main element dialog implementation.
    /// </summary>
    internal class Firefox60MainElementDialogMatch : IMainElementDialogMatch
    {
        public Firefox60MainElementDialogMatch(AutomationElement containerElement)
        {
            if (containerElement == null)
            {
                return;
            }

            // Accepting either Group or Custom at this level lets the same match work with both
            // control types, and requiring an empty Name skips named children.
            AutomationElement dialogContainer = containerElement.GetControlFirstChild(child => (ControlType.Group == child.Current.ControlType || ControlType.Custom == child.Current.ControlType) && string.IsNullOrEmpty(child.Current.Name));
            if (dialogContainer == null)
            {
                return;
            }

            // IsOffscreen is checked only at this level, so among several unnamed Custom children
            // the first visible one is chosen.
            AutomationElement element = dialogContainer.GetControlFirstChild(child => !child.Current.IsOffscreen && ControlType.Custom == child.Current.ControlType && string.IsNullOrEmpty(child.Current.Name));
            if (element == null)
            {
                return;
            }

            element = element.GetControlFirstChild(child => ControlType.Custom == child.Current.ControlType && string.IsNullOrEmpty(child.Current.Name));
            if (element == null)
            {
                return;
            }

            // The result is the unnamed Custom sibling that follows the first unnamed Custom
            // child, not that child itself.
            element = element.GetControlNextSibling(sibling => ControlType.Custom == sibling.Current.ControlType && string.IsNullOrEmpty(sibling.Current.Name));
            if (element == null)
            {
                return;
            }

            this.DialogElement = element;
            this.Success = true;
        }

        public bool Success { get; private set; }

        public AutomationElement DialogElement { get; private set; }
    }
}
