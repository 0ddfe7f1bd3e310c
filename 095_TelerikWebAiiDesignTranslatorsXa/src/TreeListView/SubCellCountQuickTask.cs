/*
 * Offers a quick task that checks how many child cells a tree list cell holds. Initialize captures
 * Cells.Count and the cell text, and GetTask wraps them in a CellIntegerPropertyVerification keyed
 * by the dotted name "Cells.Count".
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class SubCellCountQuickTask : Common.RadControlPropertyQuickTask
    {
        private string text;
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' sub cell count", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CellIntegerPropertyVerification(ControlElement, Value, "Cells.Count", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            var cell = element.CastAs<RadCell>();

            // The count at recording time becomes the expected value, so a cell with no child
            // cells records 0.
            int value = cell.Cells.Count;
            text = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)cell).Text;

            Initialize("radcell", element, value);
            return true;
        }
    }
}
