/*
 * RadMenu counterpart of the context-menu item count task. Initialize counts
 * IRadMenu.ItemElements, and GetTask returns a MenuIntegerPropertyVerification for "Items.Count"
 * with the description "item count".
 */
namespace  Telerik.WebAii.Design.Translators.Xaml.Menu
{

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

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
            return new MenuIntegerPropertyVerification(
                this.ControlElement,
                this.Value,
                "Items.Count",
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // Only the count is kept, not the item list. For example, a menu with 4 item elements
            // hands the int 4 to the base Initialize under the radmenu tag.
            int itemCount = element.CastAs<IRadMenu>().ItemElements.Count;
            this.Initialize("radmenu", element, itemCount);
            return true;
        }
    }
}
