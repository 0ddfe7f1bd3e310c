/*
 * Offers a quick is/is-not check of whether a window is the active one. Initialize snapshots
 * IsActiveWindow as the expected value. GetTask wraps that value in WindowIsOrIsNotVerification
 * with the property name "IsActiveWindow".
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Window
{
    public class IsActiveQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Returns an empty opening phrase. GetTask does not pass it on; the verification receives
        /// only PropertyDescription.
        /// </summary>
        protected override string DescriptionStart
        {
            get
            {
                return string.Empty;
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                return "active";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property name is "IsActiveWindow", while the display text is only "active".
            return new WindowIsOrIsNotVerification(this.ControlElement, this.Value, "IsActiveWindow", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadWindow radWindow = element.CastAs<IRadWindow>();
            // The active state at initialization becomes the expected value. No state is rejected,
            // so true is always returned.
            bool val = radWindow.IsActiveWindow;

            this.Initialize("radwindow", element, val);
            return true;
        }
    }
}
