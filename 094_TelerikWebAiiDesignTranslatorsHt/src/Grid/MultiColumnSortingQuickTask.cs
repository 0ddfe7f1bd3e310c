/*
 * Offers an is-or-is-not check of whether a grid table allows sorting by more than one column.
 * Initialize reads AllowMultiColumnSorting into a flag, and DisplayMessage words it. GetTask
 * passes the same flag to a MultiColumnSortingVerificationDescriptor.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class MultiColumnSortingQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isAllowed;

        protected override string DisplayMessage
        {
            get
            {
                // Inserts "not " only when the flag is false, which gives "multi-column sorting is
                // not allowed."; when the flag is true the placeholder is empty.
                return string.Format(
                    "multi-column sorting is {0}allowed.",
                    (isAllowed ? string.Empty : "not "));
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");

            GridTableView selectedGridTable = ControlElement.As<GridTableView>();
            isAllowed = selectedGridTable.AllowMultiColumnSorting;

            // Returns true whatever the flag holds, since both states can be verified.
            return true;
        }

        public override AutomationDescriptor GetTask() 
        {
            return new MultiColumnSortingVerificationDescriptor(ControlElement, isAllowed);
        }
    }
}
