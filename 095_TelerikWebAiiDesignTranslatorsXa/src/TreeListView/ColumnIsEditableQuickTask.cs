/*
 * Offers a quick is/is-not check of whether a tree list view column is editable. Initialize
 * records both the current IsEditable value and the column text. GetTask builds a column
 * verification whose description starts with that text in single quotes.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ColumnIsEditableQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Column text captured in Initialize. It stays null before then, and string.Format renders
        /// null as empty, giving a description start of ''.
        /// </summary>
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
                return "editable";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColumnIsOrIsNotVerification(this.ControlElement, this.Value, "IsEditable", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadColumn>();
            var value = radItem.IsEditable;
            this.text = radItem.Text;
            this.Initialize("radcolumn", xamlElement, value);

            return true;
        }
    }
}
