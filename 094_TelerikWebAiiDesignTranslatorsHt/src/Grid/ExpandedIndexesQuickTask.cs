/*
 * Offers a check of which rows of a grid table are expanded. Initialize copies the table's
 * ExpandedIndexes collection, and DisplayMessage renders it as text. GetTask wraps the stored
 * collection in an ExpandedIndexesVerificationDescriptor.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class ExpandedIndexesQuickTask : RadControlQuickTask
    {
        private IndexesCollection indexes = new IndexesCollection();

        protected override string DisplayMessage
        {
            get 
            {
                // Chooses the plural by count. Three indexes read "expanded indexes are '...'",
                // while one or none read "expanded index is '...'".
                string sMore = indexes.Count > 1 ? "es are" : " is";
                return string.Format("expanded index{0} '{1}'.", sMore, indexes.ConvertToString()); 
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");

            GridTableView gridTableView = ControlElement.As<GridTableView>();
            // Replaces the empty collection made at construction with the table's own collection.
            indexes = gridTableView.ExpandedIndexes;

            // Reads ExpandedIndexes again and reports false when no row is expanded.
            return gridTableView.ExpandedIndexes.Count > 0;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ExpandedIndexesVerificationDescriptor(ControlElement, indexes);
        }
    }
}
