using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.HeatMap;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// The automation peer of a heat map's row or column label: a text named by the label.
    /// </summary>
    public class HeatMapLabelAutomationPeer : FrameworkElementAutomationPeer
    {
        public HeatMapLabelAutomationPeer(HeatMapLabel owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Text;
        }

        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            return string.IsNullOrEmpty(name) ? ((HeatMapLabel)this.Owner).LabelText : name;
        }
    }
}
