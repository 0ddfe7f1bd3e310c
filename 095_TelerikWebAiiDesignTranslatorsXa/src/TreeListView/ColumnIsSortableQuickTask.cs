/*
 * Offers a quick is/is-not check of whether a tree list view column is sortable. Initialize reads
 * IsSortable and the column text, and GetTask builds a column verification from them.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ColumnIsSortableQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string text;

        protected override string DescriptionStart
        {
            get
            {
                return string.Format("'{0}'", this.text);
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                return "sortable";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnIsOrIsNotVerification(this.ControlElement, this.Value, "IsSortable", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Throws InvalidCastException for a target that is not a Silverlight framework
            // element; the method has no path that returns false.
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadColumn>();
            var value = radItem.IsSortable;
            // Quoted by DescriptionStart, so a column titled Price is described as 'Price'.
            this.text = radItem.Text;
            this.Initialize("radcolumn", xamlElement, value);

            return true;
        }
    }
}
