/*
 * Quick task on a RadMenuItem's IsPopupOpen state. Initialize records the flag and the item text,
 * and DescriptionStart turns the text into a prefix such as 'File' popup. GetTask builds a
 * MenuItemIsOrIsNotVerification for the name "IsPopupOpen" with the description "open".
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

    public class ItemIsPopupOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Filled from ItemText by Initialize and read by DescriptionStart and GetTask. Initialize
        /// therefore has to run first; otherwise the prefix comes out as '' popup.
        /// </summary>
        private string itemText;

        protected override string PropertyDescription
        {
            get { return "open"; }
        }

        protected override string DescriptionStart
        {
            get
            {
                return string.Format("'{0}' popup", this.itemText);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MenuItemIsOrIsNotVerification(
                this.ControlElement,
                this.Value,
                "IsPopupOpen",
                this.DescriptionStart,
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadMenuItem menuItem = element.CastAs<IRadMenuItem>();
            bool isOpen = menuItem.IsPopupOpen;
            this.itemText = menuItem.ItemText;
            this.Initialize("radmenuitem", element, isOpen);
            return true;
        }
    }
}
