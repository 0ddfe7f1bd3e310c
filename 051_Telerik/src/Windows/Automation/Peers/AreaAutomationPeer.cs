using System.Windows.Shapes;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="AreaAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class AreaAutomationPeer : ChartPathElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AreaAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public AreaAutomationPeer(Path owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the localized control type that is returned by the LocalizedControlType property.
        /// </summary>
        /// <returns>
        /// A string that contains the localized customized control type for the element associated with this AutomationPeer.
        /// </returns>
        protected override string GetLocalizedControlTypeCore()
        {
            // Fixed text, independent of the owner's type and of the UI culture.
            return "area";
        }

        /// <summary>
        /// Gets the name of the class for this automation peer.
        /// </summary>
        /// <returns>A string containing name of the class.</returns>
        protected override string GetClassNameCore()
        {
            // Fixed "Path" rather than the owner's runtime type name, so a Path subclass still
            // reports "Path".
            return "Path";
        }
    }
}
