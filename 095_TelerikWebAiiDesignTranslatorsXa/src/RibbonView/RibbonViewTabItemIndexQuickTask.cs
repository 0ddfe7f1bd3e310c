/*
 * Offers a quick task that captures the ItemIndex of a ribbon tab and turns it into a tab item
 * integer verification. Initialize reads ItemIndex through IRadRibbonTab and tags the element
 * "radribbontab", not "radribbonview". GetTask passes the key "RibbonViewTabItemIndex", the only
 * key that verification resolves.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    public class RibbonViewTabItemIndexQuickTask : Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "tab's index";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonViewTabItemIntegerPropertyVerification( ControlElement, Value, "RibbonViewTabItemIndex", PropertyDescription );
        }

        public override bool Initialize( ITargetElement currentElement )
        {
            // This is a direct cast, so a target that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement element = ( FrameworkElement )currentElement;

            int index = element.CastAs<Controls.Xaml.IRadRibbonTab>().ItemIndex;

            Initialize( "radribbontab", element, index );

            return true;
        }
    }
}
