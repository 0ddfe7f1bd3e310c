/*
 * Offers a quick check of a tree list view's column count. Initialize reads Columns.Count from the
 * live control and passes it to the base as the value, and GetTask wraps that value in an integer
 * verification on the same path.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ColumnCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "column count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TreeListViewIntegerPropertyVerification(this.ControlElement, this.Value, "Columns.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A target that is not a Silverlight framework element makes this cast throw
            // InvalidCastException; otherwise the method returns true.
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadTreeListView>();
            var value = radItem.Columns.Count;
            this.Initialize("radtreelistview", xamlElement, value);

            return true;
        }
    }
}
