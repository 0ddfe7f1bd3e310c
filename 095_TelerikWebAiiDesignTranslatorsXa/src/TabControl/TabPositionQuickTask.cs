/*
 * A quick task that records a tab control's current TabPosition. Initialize passes the element and
 * that value to the base Initialize overload. GetTask builds a TabPositionPropertyVerification
 * from the base's ControlElement and Value, using the property name "TabPosition" and the
 * description "tab position".
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    public class TabPositionQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            // Passed to the verification as its description text.
            get { return "tab position"; }
        }

        #region IQuickTask Members

        public override AutomationDescriptor GetTask()
        {
            TabPositionPropertyVerification posTask = new TabPositionPropertyVerification(ControlElement, Value, "TabPosition", PropertyDescription);
            return posTask;
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This is a direct cast, so an element that is not a FrameworkElement throws
            // InvalidCastException.
            var currentFrameworkElement = (FrameworkElement)currentElement;
            var position = currentFrameworkElement.CastAs<IRadTabControl>().TabPosition;

            Initialize("radtabcontrol", currentFrameworkElement, position);

            // There is no check that fails, so this method returns true whenever it does not
            // throw.
            return true;
        }

        #endregion
    }
}
