using System.Windows.Automation.Peers;
using System.Windows.Shapes;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="SplineAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class SplineAutomationPeer : ChartPathElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SplineAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public SplineAutomationPeer(Path owner)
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
            // Fixed English text. It does not change with the UI culture.
            return "spline";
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

        /// <summary>
        /// Gets the control type for the element that is associated with this automation peer.
        /// </summary>
        /// <returns>The <see cref="AutomationControlType.Custom"/> enumeration value.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom type, so clients identify the curve by its localized type "spline".
            return AutomationControlType.Custom;
        }
    }
}
