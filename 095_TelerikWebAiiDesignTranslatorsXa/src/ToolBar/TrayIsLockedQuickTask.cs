/*
 * Offers a quick is/is-not check of whether a toolbar tray is locked. Initialize snapshots
 * IsLocked as the expected value. GetTask wraps that value in ToolBarTrayIsOrIsNotVerification
 * with the property name "IsLocked".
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
    public class TrayIsLockedQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "locked";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsLocked" is the only name that ToolBarTrayIsOrIsNotVerification.GetValueByProperty
            // resolves; any other name would throw when read.
            return new ToolBarTrayIsOrIsNotVerification(this.ControlElement, this.Value, "IsLocked", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBarTray toolBarTray = element.CastAs<IRadToolBarTray>();

            // The lock state at initialization becomes the expected value. No state is rejected,
            // so true is always returned.
            bool val = toolBarTray.IsLocked;

            this.Initialize("radtoolbartray", element, val);
            return true;
        }
    }
}
