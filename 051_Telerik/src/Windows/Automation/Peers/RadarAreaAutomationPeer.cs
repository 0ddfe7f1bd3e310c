using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Shapes;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// UI Automation peer for a RadarArea.
    /// </summary>
    public class RadarAreaAutomationPeer : ChartPathElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the RadarAreaAutomationPeer class.
        /// </summary>
        /// <param name="owner">The owning Path.</param>
        public RadarAreaAutomationPeer(Path owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets aa string that describes the control that this item represents.
        /// </summary>
        /// <returns>"radar area".</returns>
        protected override string GetLocalizedControlTypeCore()
        {
            // Fixed English text that screen readers announce as the control type.
            return "radar area";
        }

        /// <summary>
        /// Gets a string describing the Windows class.
        /// </summary>
        /// <returns>"Path".</returns>
        protected override string GetClassNameCore()
        {
            // Reports the WPF shape type this peer wraps.
            return "Path";
        }

        /// <summary>
        /// Gets the control type (custom).
        /// </summary>
        /// <returns>AutomationControlType.Custom.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // No standard control type fits a drawn area, so clients tell it apart by the
            // localized type string.
            return AutomationControlType.Custom;
        }
    }
}
