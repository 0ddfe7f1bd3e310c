using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="RadGalleryItem"/> instances to UI Automation. 
    /// </summary>
    public class GalleryItemAutomationPeer : RadListBoxItemAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the GalleryItemAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owner of this GalleryItemAutomationPeer.</param>
        /// <param name="selectorAutomationPeer">The parent ItemsControlAutomationPeer of this GalleryItemAutomationPeer.</param>
        public GalleryItemAutomationPeer(object owner, RadListBoxAutomationPeer selectorAutomationPeer)
            : base(owner, selectorAutomationPeer)
        {
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            // Reports the gallery item type, not the list box item type that it derives from.
            return typeof(RadGalleryItem).Name;
        }

        /// <summary>
        /// Gets the name string for the element associated with the automation peer.
        /// </summary>
        /// <returns>The name of the element for a ComboBox.</returns>
        protected override string GetNameCore()
        {
            // Never returns null. With no name from the base class, it returns an empty string.
            var name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the help text string for the UI that is associated with the GalleryItemAutomationPeer.
        /// </summary>
        /// <returns>The help text string for the UI that is associated with the GalleryItemAutomationPeer.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadGalleryItem).Name;
        }
    }
}
