/*
 * Offers a quick task that captures the tab count of an IRadRibbonView and turns it into a ribbon
 * view integer verification. Initialize stores RadRibbonTabs.Count as Value. GetTask passes it
 * with the key "RibbonViewTabs.Count", which RibbonViewIntegerPropertyVerification resolves
 * through the same RadRibbonTabs collection.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    public class RibbonViewTabCountQuickTask : Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "tabs count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonViewIntegerPropertyVerification( ControlElement, Value, "RibbonViewTabs.Count", PropertyDescription );
        }

        public override bool Initialize( ITargetElement currentElement )
        {
            // This is a direct cast, so a target that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement element = ( FrameworkElement )currentElement;

            int tabCount = element.CastAs<Controls.Xaml.IRadRibbonView>().RadRibbonTabs.Count;

            Initialize( "radribbonview", element, tabCount );

            return true;
        }
    }
}
