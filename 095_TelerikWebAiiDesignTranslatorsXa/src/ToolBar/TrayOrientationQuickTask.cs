/*
 * Offers a quick check of a toolbar tray's Orientation. Initialize stores the current value under
 * the radtoolbartray tag. GetTask wraps that value in ToolBarTrayOrientationPropertyVerification
 * on "Orientation".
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

namespace Telerik.WebAii.Design.Translators.Xaml.ToolBar
{
    public class TrayOrientationQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "orientation";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Uses the tray-specific orientation verification; ToolBarOrientationQuickTask handles
            // single toolbars instead.
            return new ToolBarTrayOrientationPropertyVerification(this.ControlElement, this.Value, "Orientation", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBarTray toolBarTray = element.CastAs<IRadToolBarTray>();

            // The tray's orientation at initialization becomes the expected value, so Initialize
            // always returns true.
            Orientation val = toolBarTray.Orientation;

            this.Initialize("radtoolbartray", element, val);
            return true;
        }
    }
}
