using System.Windows.Automation.Peers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="PolarChartGridAutomationPeer"/> types to UI Automation. 
    /// </summary>
    public class PolarChartGridAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolarChartGridAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public PolarChartGridAutomationPeer(PolarChartGrid owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the name of the class for this automation peer.
        /// </summary>
        /// <returns>A string containing name of the class.</returns>
        protected override string GetClassNameCore()
        {
            // Fixed text rather than the runtime type name, so a subclass still reports
            // "PolarChartGrid".
            return "PolarChartGrid";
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
            return "polar grid";
        }

        /// <summary>
        /// Gets the control type for the element that is associated with this automation peer.
        /// </summary>
        /// <returns>The <see cref="AutomationControlType.Custom"/> enumeration value.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom type, so clients identify the grid by its localized type "polar grid" and
            // class name.
            return AutomationControlType.Custom;
        }
    }
}
