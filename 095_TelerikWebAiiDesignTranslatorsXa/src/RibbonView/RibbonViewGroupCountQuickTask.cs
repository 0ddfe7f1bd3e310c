/*
 * Offers a quick task that captures the number of groups on an IRadRibbonView and turns it into a
 * ribbon view integer verification. Initialize reads the count into Value. GetTask then wraps
 * ControlElement and that Value with the key "RibbonViewGroups.Count", which the verification's
 * GetValueByProperty handles.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    public class RibbonViewGroupCountQuickTask : Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "active tab group count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonViewIntegerPropertyVerification( ControlElement, Value, "RibbonViewGroups.Count", PropertyDescription );
        }

        public override bool Initialize( ITargetElement currentElement )
        {
            // This is a direct cast, so a target that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement element = ( FrameworkElement )currentElement;

            int activeGroups = element.CastAs<Controls.Xaml.IRadRibbonView>().RadRibbonViewGroups.Count;

            Initialize( "radribbonview", element, activeGroups );

            return true;
        }
    }
}
