/*
 * Quick task that checks whether a RadMenuItem is checked. Initialize reads IsChecked and the
 * item's text in one pass, and the text feeds DescriptionStart. GetTask passes both that prefix
 * and "checked" to a MenuItemIsOrIsNotVerification for "IsChecked".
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

    public class ItemIsCheckedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Set only by Initialize. Until Initialize runs, it is null, and DescriptionStart formats
        /// it as an empty string, giving ''.
        /// </summary>
        private string itemText;

        protected override string PropertyDescription
        {
            get
            {
                return "checked";
            }
        }

        protected override string DescriptionStart
        {
            get
            {
                // For an item whose text is Bold, this yields 'Bold' (quotes included), which
                // GetTask uses as the description prefix.
                return string.Format("'{0}'", this.itemText);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MenuItemIsOrIsNotVerification(
                this.ControlElement,
                this.Value,
                "IsChecked",
                this.DescriptionStart,
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadMenuItem menuItem = element.CastAs<IRadMenuItem>();
            bool isChecked = menuItem.IsChecked;
            this.itemText = menuItem.ItemText;
            this.Initialize("radmenuitem", element, isChecked);
            return true;
        }
    }
}
