/*
 * Offers a check of how many data items a grid table holds. Initialize reads the count from the
 * table once, and DisplayMessage shows it. GetTask then turns that same snapshot into an
 * ItemCountVerificationDescriptor of type Data.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class DataItemCountQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Holds the snapshot taken in Initialize. It stays 0 until Initialize runs, so calling
        /// GetTask first would record a count of 0.
        /// </summary>
        private int count;

        protected override string DisplayMessage
        {
            get 
            {
                return string.Format("data item count is '{0}'.", count); 
            }
        }
        
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");

            // ControlElement is read only after the base call with "RadGridTable" above.
            GridTableView gridTableView = ControlElement.As<GridTableView>();
            count = gridTableView.DataItems.Count;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemCountVerificationDescriptor(ControlElement, ItemCountType.Data, count);
        }
    }
}
