/*
 * Offers a quick verification of a toolbar's Band value. Initialize captures the value and GetTask
 * replays it as an integer property check.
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
    public class BandQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "band";
            }
        }

        public override AutomationDescriptor GetTask()
        {           
            // Uses the value stored by Initialize, so Initialize must run before this method.
            return new ToolBarIntegerPropertyVerification(this.ControlElement, this.Value, "Band", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBar toolBar = element.CastAs<IRadToolBar>();
            // There is no sentinel check here, unlike the band-index task. Every Band value,
            // negative ones included, is stored, so Initialize always returns true.
            int val = toolBar.Band;

            this.Initialize("radtoolbar", element, val);
            return true;
        }
    }
}
