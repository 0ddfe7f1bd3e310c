/*
 * Gives the 3D chart a categorical axis: it builds its model as a CategoricalAxis3DModel and
 * chooses its automation peer from the global automation mode.
 */
using System.Windows;

using Telerik.Charting;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a categorical 3D chart axis.
    /// </summary>
    public class CategoricalAxis3D : ChartAxis3D
    {
        static CategoricalAxis3D()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CategoricalAxis3D), new FrameworkPropertyMetadata(typeof(CategoricalAxis3D)));
        }

        internal override ChartAxis3DModel CreateModel()
        {
            return new CategoricalAxis3DModel(this);
        }

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode returns no peer and Basic falls back to the base control's peer. Any
            // other mode gets the categorical axis peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;

                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
            }

            return new CategoricalAxis3DAutomationPeer(this);
        }
    }
}
