/*
 * Offers a quick task that checks whether a tree list cell is editable. Initialize captures the
 * cell's IsEditable flag and its text, and GetTask turns them into a CellIsOrIsNotVerification, so
 * the recorded step expects the state seen at recording time.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class CellIsEditableQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Filled by Initialize. DescriptionStart wraps it in quotes, so a cell whose text is Name
        /// gives 'Name'.
        /// </summary>
        private string text;
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", text); }
        }

        protected override string PropertyDescription
        {
            get { return "editable"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CellIsOrIsNotVerification(ControlElement, Value, "IsEditable", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            var cell = element.CastAs<RadCell>();

            bool value = cell.IsEditable;
            text = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)cell).Text;

            Initialize("radcell", element, value);
            return true;
        }
    }
}
