/*
 * Offers a quick check of how many items a toolbar holds. Initialize reads Items.Count as the
 * expected value. GetTask wraps that value in an integer property verification on "Items.Count".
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
    public class ItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "item count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property name is the path "Items.Count" rather than a single property name.
            return new ToolBarIntegerPropertyVerification(this.ControlElement, this.Value, "Items.Count", this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBar toolBar = element.CastAs<IRadToolBar>();
            // An empty toolbar gives 0, which is still stored as a valid expected value, so true
            // is always returned.
            int val = toolBar.Items.Count;

            this.Initialize("radtoolbar", element, val);
            return true;
        }
    }
}
