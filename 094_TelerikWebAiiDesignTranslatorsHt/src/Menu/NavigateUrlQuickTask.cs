/*
 * Builds a quick task for a single RadMenuItem that verifies its navigate URL. Initialize reads
 * the item's text and URL, and DisplayMessage and GetTask reuse them. Unlike the menu-level tasks,
 * Initialize returns the item's ShouldNavigate flag, so its result depends on the item.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public class NavigateUrlQuickTask : RadControlQuickTask
    {
        private string  itemText;           
        /// <summary>
        /// URL and text are captured together in Initialize and passed together to the descriptor.
        /// </summary>
        private string  navigateUrl;

        protected override string DisplayMessage
        {
            get
            {
                // For text "Home" and URL "/home" this yields "'Home' navigate url is '/home'"
                // with no trailing period.
                return string.Format("'{0}' navigate url is '{1}'",itemText, navigateUrl);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new MenuItemNavigateUrlVerificationDescriptor(ControlElement, navigateUrl, itemText);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The extra "RadMenuItem" argument makes the base initialize against a menu item
            // rather than the menu itself.
            base.Initialize(currentElement, "RadMenuItem");
            
            RadMenuItem item = ControlElement.As<RadMenuItem>();            

            navigateUrl = item.NavigateUrl;
            itemText    = item.Text;

            // Returns false for items whose ShouldNavigate is false, even though the URL and text
            // fields are already set.
            return item.ShouldNavigate;
        }
    }

}
