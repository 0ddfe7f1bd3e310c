using System.Windows.Automation;
using System.Windows.Automation.Peers;

using Telerik.Windows.Controls;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Defines an automation peer that exposes <see cref="RadRibbonGallery"/> to the automation level.
    /// </summary>
    public class RibbonGalleryAutomationPeer : GalleryAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGalleryAutomationPeer"/> class. 
        /// </summary>
        /// <param name="owner">The owner<see cref="RadRibbonGallery"/>.</param>
        public RibbonGalleryAutomationPeer(RadRibbonGallery owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>A string containing the class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadRibbonGallery).Name;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>A string containing the help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadRibbonGallery).Name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>A string containing the name.</returns>
        protected override string GetNameCore()
        {
            // Unlike the other ribbon peers, there is no fallback to the element's Name; an empty
            // base name stays empty.
            string name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            return string.Empty;
        }
    }
}
