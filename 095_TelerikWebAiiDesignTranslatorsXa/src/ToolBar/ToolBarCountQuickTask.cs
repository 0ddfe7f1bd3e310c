/*
 * Offers a quick check of how many item elements a toolbar tray holds. Unlike the toolbar tasks,
 * it works on the tray. It casts to IRadToolBarTray, initializes with the radtoolbartray tag, and
 * builds the tray-specific integer verification.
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
    public class ToolBarCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "toolbar count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Uses ToolBarTrayIntegerPropertyVerification with the path "ItemElements.Count",
            // matching the tray target chosen in Initialize.
            return new ToolBarTrayIntegerPropertyVerification(this.ControlElement, this.Value, "ItemElements.Count", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBarTray toolBarTray = element.CastAs<IRadToolBarTray>();

            // A tray with three item elements gives an expected value of 3; an empty tray gives 0
            // and is still accepted.
            int val = toolBarTray.ItemElements.Count;

            this.Initialize("radtoolbartray", element, val);
            return true;
        }
    }
}
