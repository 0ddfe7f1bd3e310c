using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Offers an is-or-is-not check of whether a grid table's filter item is visible. Initialize
    /// copies IsFilterItemVisible into a flag, and DisplayMessage words it. GetTask hands the flag
    /// to a TableFilterItemVisibleVerificationDescriptor.
    /// </summary>
    public class TableFilterItemVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isFilterItemVisible;

        protected override string DisplayMessage
        {
            get
            {
                // Inserts "not " only for a false flag, which gives "filter item is not visible.";
                // a true flag leaves the placeholder empty.
                return string.Format(
                    "filter item is {0}visible.",
                    (isFilterItemVisible ? string.Empty : "not "));
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");

            GridTableView selectedGridTable = ControlElement.As<GridTableView>();
            isFilterItemVisible = selectedGridTable.IsFilterItemVisible;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new TableFilterItemVisibleVerificationDescriptor(ControlElement, isFilterItemVisible);
        }
    }
}
