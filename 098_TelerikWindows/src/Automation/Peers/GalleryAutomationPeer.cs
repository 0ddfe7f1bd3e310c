using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="RadGallery"/> types to UI Automation. 
    /// </summary>
    public class GalleryAutomationPeer : RadListBoxAutomationPeer
    {
        /// <summary>
        /// Constructs a new instance of GalleryAutomationPeer.
        /// </summary>
        /// <param name="owner">The RadGallery owner of this peer.</param>
        public GalleryAutomationPeer(RadGallery owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Creates an ItemAutomationPeer for the specified item.
        /// </summary>
        /// <param name="item">The item to create the AutomationPeer for.</param>
        /// <returns>An ItemAutomationPeer instance.</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Creates a peer for every item, including null items.
            return new GalleryItemAutomationPeer(item, this);
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override string GetClassNameCore()
        {
            // The class name and help text are the gallery type name, not the list box type name.
            return typeof(RadGallery).Name;
        }

        /// <summary>
        /// Gets the string that describes the functionality of the RadGallery control that is associated with the item that's associated with this GalleryAutomationPeer.
        /// </summary>
        /// <returns>The help text</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadGallery).Name;
        }

        /// <summary>
        /// Gets a <see cref="String"/> that describes the Gallery.
        /// </summary>
        /// <returns>The text label of the RadGallery element that is associated with the automation peer.</returns>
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
    }
}
