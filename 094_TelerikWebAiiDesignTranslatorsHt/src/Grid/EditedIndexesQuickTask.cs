/*
 * Offers a check of which rows of a grid table are in edit mode. Initialize copies the table's
 * EditedIndexes collection, and DisplayMessage renders it as text. GetTask wraps the stored
 * collection in an EditedIndexesVerificationDescriptor.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    public class EditedIndexesQuickTask : RadControlQuickTask
    {
        private IndexesCollection indexes = new IndexesCollection();

        protected override string DisplayMessage
        {
            get 
            {
                // Chooses the plural by count. Two indexes read "edited indexes are '...'", while
                // one or none read "edited index is '...'".
                string sMore = indexes.Count > 1 ? "es are" : " is";
                return string.Format("edited index{0} '{1}'.", sMore, indexes.ConvertToString()); 
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadGridTable");

            GridTableView gridTableView = ControlElement.As<GridTableView>();
            // Replaces the empty collection made at construction with the table's own collection.
            indexes = gridTableView.EditedIndexes;

            // Reads EditedIndexes again and reports false when no row is being edited.
            return gridTableView.EditedIndexes.Count > 0;
        }

        public override AutomationDescriptor GetTask() 
        {
            return new EditedIndexesVerificationDescriptor(ControlElement, indexes);
        }
    }
}
