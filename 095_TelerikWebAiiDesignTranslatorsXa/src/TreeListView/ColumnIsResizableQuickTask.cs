/*
 * Offers a quick is/is-not check of a tree list view column's IsResizable flag. Initialize reads
 * it from the live column together with the column text, which later heads the verification's
 * description.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ColumnIsResizableQuickTask : RadControlIsOrIsNotQuickTask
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
                return "resizable";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnIsOrIsNotVerification(this.ControlElement, this.Value, "IsResizable", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadColumn>();
            var value = radItem.IsResizable;
            // The text must be stored before GetTask runs, because DescriptionStart reads it when
            // the verification is built. GetTask called on a fresh instance would label the column
            // ''.
            this.text = radItem.Text;
            this.Initialize("radcolumn", xamlElement, value);

            return true;
        }
    }
}
