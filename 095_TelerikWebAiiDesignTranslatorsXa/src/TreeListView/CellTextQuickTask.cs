/*
 * Offers a quick task that checks a tree list cell's text. Initialize reads the cell's Text as the
 * expected value, and GetTask wraps it in a CellStringPropertyVerification on "Text", described
 * simply as "text".
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class CellTextQuickTask : Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CellStringPropertyVerification(ControlElement, Value, "Text", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // No label field is kept here, because the description is the fixed word "text".
            string value = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)element.CastAs<RadCell>()).Text;

            Initialize("radcell", element, value);
            return true;
        }
    }
}
