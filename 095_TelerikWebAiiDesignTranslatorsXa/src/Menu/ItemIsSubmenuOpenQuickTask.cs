/*
 * Builds an is-or-is-not check of whether a RadMenuItem's submenu is open. Initialize takes a
 * snapshot of IsSubmenuOpen and the item text. GetTask combines the DescriptionStart prefix with
 * the description "open" into a MenuItemIsOrIsNotVerification for "IsSubmenuOpen", a name that
 * this verification's GetValueByProperty handles.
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

    public class ItemIsSubmenuOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string itemText;

        protected override string PropertyDescription
        {
            get { return "open"; }
        }

        protected override string DescriptionStart
        {
            get
            {
                // With item text Edit, the prefix is 'Edit' submenu. A null text, as before
                // Initialize runs, gives '' submenu.
                return string.Format("'{0}' submenu", this.itemText);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MenuItemIsOrIsNotVerification(
                this.ControlElement,
                this.Value,
                "IsSubmenuOpen",
                this.DescriptionStart,
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadMenuItem menuItem = element.CastAs<IRadMenuItem>();
            // The flag and the text are both read from the same IRadMenuItem view before the base
            // Initialize call.
            bool isOpen = menuItem.IsSubmenuOpen;
            this.itemText = menuItem.ItemText;
            this.Initialize("radmenuitem", element, isOpen);
            return true;
        }
    }
}
