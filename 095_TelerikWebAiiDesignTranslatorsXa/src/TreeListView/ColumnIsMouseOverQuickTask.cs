/*
 * Offers a quick is/is-not check of whether the mouse is over a tree list view column. Initialize
 * captures IsMouseOver and the column text, and GetTask turns them into a column verification
 * labelled with that text.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ColumnIsMouseOverQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string text;

        protected override string DescriptionStart
        {
            get
            {
                // For a column whose text is Name this yields 'Name'. The text comes from
                // Initialize, so before it runs the result is ''.
                return string.Format("'{0}'", this.text);
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                return "mouse over";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnIsOrIsNotVerification(this.ControlElement, this.Value, "IsMouseOver", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadColumn>();
            var value = radItem.IsMouseOver;
            this.text = radItem.Text;
            this.Initialize("radcolumn", xamlElement, value);

            return true;
        }
    }
}
