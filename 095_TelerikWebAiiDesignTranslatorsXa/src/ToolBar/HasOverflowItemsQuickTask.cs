/*
 * Offers a quick has/has-no check of a toolbar's overflow items. Initialize snapshots
 * HasOverflowItems as the expected value. GetTask wraps that value in
 * ToolBarHasOverflowItemsVerification, and Description phrases the choice for display.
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
    public class HasOverflowItemsQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string Description
        {
            get
            {
                // If IsPositiveValue is true the text is "has overflow items."; if false it is
                // "has no overflow items.".
                string action = this.IsPositiveValue ? "has" : "has no";
                return string.Format("{0} overflow items.", action);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The name must stay "HasOverflowItems", because that verification's
            // GetValueByProperty resolves only that case and throws for any other.
            return new ToolBarHasOverflowItemsVerification(this.ControlElement, this.Value, "HasOverflowItems");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadToolBar toolBar = element.CastAs<IRadToolBar>();
            // The current state at initialization becomes the expected value.
            bool val = toolBar.HasOverflowItems;

            this.Initialize("radtoolbar", element, val);
            return true;
        }
    }
}
