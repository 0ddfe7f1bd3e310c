using System.Windows;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a <see cref="CategoricalAxis3D"/> to Automation technologies.
    /// <remarks>
    /// This class is not available in Silverlight.
    /// </remarks>
    /// </summary>
    public class CategoricalAxis3DAutomationPeer : ChartAxis3DAutomationPeer
    {
        public CategoricalAxis3DAutomationPeer(CategoricalAxis3D owner)
            : base(owner)
        {
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            // Only the control type text and help text differ from the base axis peer; the
            // reported properties are the shared axis ones.
            return "categorical axis 3D";
        }

        protected override string GetHelpTextCore()
        {
            return "CategoricalAxis3D";
        }
    }
}
