/*
 * Offers a quick check of how many items sit in a toolbar's overflow area. Initialize reads
 * OverflowItems.Count as the expected value. GetTask wraps that value in an integer property
 * verification on "OverflowItems.Count".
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
    public class OverflowItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "overflow item count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Uses the value stored by Initialize, so Initialize must run before this method.
            return new ToolBarIntegerPropertyVerification(this.ControlElement, this.Value, "OverflowItems.Count", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBar toolBar = element.CastAs<IRadToolBar>();
            // A toolbar with nothing in overflow gives 0, which is kept, so Initialize always
            // returns true.
            int val = toolBar.OverflowItems.Count;

            this.Initialize("radtoolbar", element, val);
            return true;
        }
    }
}
