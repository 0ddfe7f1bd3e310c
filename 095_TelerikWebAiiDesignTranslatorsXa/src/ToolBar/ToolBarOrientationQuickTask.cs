/*
 * Offers a quick check of a toolbar's Orientation. Initialize stores the current Orientation
 * value. GetTask wraps that value in ToolBarOrientationPropertyVerification on "Orientation".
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
    public class ToolBarOrientationQuickTask : RadControlPropertyQuickTask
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
            // Uses the orientation-specific verification, not the integer one, because the stored
            // value is an Orientation.
            return new ToolBarOrientationPropertyVerification(this.ControlElement, this.Value, "Orientation", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBar toolBar = element.CastAs<IRadToolBar>();

            // The orientation at initialization becomes the expected value. No value is rejected,
            // so Initialize always returns true.
            Orientation val = toolBar.Orientation;

            this.Initialize("radtoolbar", element, val);
            return true;
        }
    }
}
