/*
 * Quick task for a single RadMenuItem's ItemIndex. Initialize reads the item's integer index and
 * registers it under the radmenuitem tag, and GetTask returns a
 * MenuItemIntegerPropertyVerification carrying that index and the description "index".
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

    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "index";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MenuItemIntegerPropertyVerification(
                this.ControlElement,
                this.Value,
                "ItemIndex",      // Exact spelling of the property as we need to find it on the control.
                this.PropertyDescription);
        }

        /// <summary>
        /// Works on the item element itself, not on its menu, so the target must be a RadMenuItem.
        /// The index is captured once here, and GetTask does not refresh it.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            int index = element.CastAs<IRadMenuItem>().ItemIndex;
            this.Initialize("radmenuitem", element, index);
            return true;
        }
    }
}
