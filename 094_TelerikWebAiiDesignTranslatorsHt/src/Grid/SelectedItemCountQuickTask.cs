/*
 * Offers a check of how many rows of a grid table are selected. Initialize reads the count only
 * for tables that allow row selection, and DisplayMessage shows it. GetTask builds an
 * ItemCountVerificationDescriptor of type Selected from that count.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class SelectedItemCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get 
            {
                return string.Format("selected item count is '{0}'.", count); 
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");

            GridTableView gridTableView = ControlElement.As<GridTableView>();
            // Tables without row selection return false before the count is read. In that case
            // count keeps its earlier value, which is 0 on a fresh instance.
            if (gridTableView.AllowRowSelection == false)
            {
                return false;
            }

            count = gridTableView.SelectedItems.Count;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemCountVerificationDescriptor(ControlElement, ItemCountType.Selected, count);
        }
    }
}
