/*
 * Offers a quick task on a grid table element that reports whether multi column headers are
 * enabled, and turns it into a MultiColumnHeaderVerificationDescriptor. Initialize has to run
 * first: it resolves the element as a GridTableView and stores the current header state in a
 * field. That field then feeds both the message shown to the user and the descriptor that GetTask
 * builds.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class MultiColumnHeaderQuickTask : Telerik.WebAii.Design.Translators.Html.Common.RadControlIsOrIsNotQuickTask
    {
        private bool isMultiColumnHeadersEnabled;

        protected override string DisplayMessage
        {
            get
            {
                // When the headers are enabled, the empty string gives "multi column headers are
                // enabled."; otherwise "not " gives "multi column headers are not enabled."
                return string.Format("multi column headers are {0} enabled.", (isMultiColumnHeadersEnabled) ? 
                    string.Empty :
                    "not ");
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");

            GridTableView gridTableView = this.ControlElement.As<GridTableView>();

            // Returning false when the view reports that multi headers are not implemented skips
            // reading HasMultiColumnHeaders and declines the task.
            if (!gridTableView.isMultiHeadersAreImplemented)
            {
                return false;
            }

            isMultiColumnHeadersEnabled = gridTableView.HasMultiColumnHeaders;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor gets the state read during Initialize, so the step asserts the header
            // state seen when the task was offered.
            return new MultiColumnHeaderVerificationDescriptor(this.ControlElement, isMultiColumnHeadersEnabled);
        }
    }

}
