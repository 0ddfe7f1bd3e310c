/*
 * Offers a quick verification of a toolbar's band index. Initialize reads the current BandIndex
 * from the chosen element and stores it. GetTask turns that stored value into an integer property
 * verification on BandIndex.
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
    public class BandIndexQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "band index";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Builds the step from the element and the value captured by Initialize, so GetTask
            // depends on Initialize having succeeded first.
            return new ToolBarIntegerPropertyVerification(this.ControlElement, this.Value, "BandIndex", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The cast throws InvalidCastException if the target is not a FrameworkElement.
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBar toolBar = element.CastAs<IRadToolBar>();
            int val = toolBar.BandIndex;

            // A BandIndex of -1 means no task is offered. Any other value, including 0, is
            // accepted; for example, index 2 yields a task that expects 2.
            if (val == -1)
            {
                // -1 is invalid for this control
                return false;
            }

            this.Initialize("radtoolbar", element, val);
            return true;
        }
    }
}
