using Telerik.Web.UI.Translators.RadMenu;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadMenu
{
    /// <summary>
    /// QuickTask for item's enabled state.
    /// </summary>
    public class ItemEnabledQuickTask : RadControlQuickTask
    {
        string itemText;

        bool isEnabled;

        #region Methods

        // Public Methods (2) 

        /// <summary>
        /// Gets the verification descriptor for this QuickTask.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The captured state is the expected value, so a disabled item yields a "disabled"
            // verification.
            return new MenuItemStateVerificationDescriptor(ControlElement, MenuItemState.Enabled, isEnabled, itemText);
        }

        /// <summary>
        /// Initializes the QuickTask.
        /// </summary>
        /// <param name="currentElement">The current RadControl's HTML element.</param>
        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            // Uses "RadMenuItem" as the prefix instead of the namespace name "RadMenu".
            base.Initialize(currentElement, "RadMenuItem");

            RadMenuItemHtmlControl menuItem = currentElement.As<RadMenuItemHtmlControl>();
            // Read once, here. DisplayMessage and GetTask both use this snapshot.
            isEnabled = menuItem.Enabled;
            itemText = menuItem.Text;

            return true;
        }

        #endregion Methods 

        #region Properties (1)

        /// <summary>
        /// Gets the Quick Task display text.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Shows e.g. "RadMenuItem: item 'File' is enabled".
                return string.Format("item '{0}' is {1}", itemText, isEnabled ? "enabled" : "disabled");
            }
        }

        #endregion Properties 
    }
}
