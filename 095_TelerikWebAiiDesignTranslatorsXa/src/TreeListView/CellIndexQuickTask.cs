/*
 * Offers a quick task that checks a tree list cell's Index. Initialize reads the index and the
 * cell's text from the selected element, and GetTask wraps them in a
 * CellIntegerPropertyVerification that compares "Index" against that captured value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class CellIndexQuickTask : Common.RadControlPropertyQuickTask
    {
        /// <summary>
        /// Cell text captured in Initialize. PropertyDescription quotes it, so it stays null until
        /// Initialize has run.
        /// </summary>
        private string text;
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' index", text); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CellIntegerPropertyVerification(ControlElement, Value, "Index", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            var cell = element.CastAs<RadCell>();

            int value = cell.Index;
            text = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)cell).Text;

            Initialize("radcell", element, value);
            return true;
        }
    }
}
