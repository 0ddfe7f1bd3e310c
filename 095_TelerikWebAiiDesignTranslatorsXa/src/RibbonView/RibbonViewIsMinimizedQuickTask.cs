/*
 * Offers a quick task that captures whether an IRadRibbonView is minimized and turns it into an
 * is-or-is-not verification. Initialize stores the current IsMinimized value. GetTask passes that
 * value with the key "IsMinimized", the only key RibbonViewIsOrIsNotVerification resolves.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonView
{
    public class RibbonViewIsMinimizedQuickTask : Common.RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "minimized";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonViewIsOrIsNotVerification( ControlElement, Value, "IsMinimized", PropertyDescription );
        }

        public override bool Initialize( ITargetElement currentElement )
        {
            // This is a direct cast, so a non-FrameworkElement target throws. The method returns
            // true once the cast and the read both succeed.
            FrameworkElement element = ( FrameworkElement )currentElement;
            bool minimized = element.CastAs<Controls.Xaml.IRadRibbonView>().IsMinimized;
            Initialize( "radribbonview", element, minimized );

            return true;
        }
    }
}
