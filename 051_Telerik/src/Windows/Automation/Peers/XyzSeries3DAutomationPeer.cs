using System.Collections.Generic;
using System.Windows.Automation.Peers;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a <see cref="XyzSeries3D"/> to Automation technologies.
    /// <remarks>
    /// This class is not available in Silverlight.
    /// </remarks>
    /// </summary>
    public class XyzSeries3DAutomationPeer : FrameworkElementAutomationPeer
    {
        public XyzSeries3DAutomationPeer(XyzSeries3D owner)
            : base(owner)
        {}

        internal virtual List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            XyzSeries3D xyzSeries3DSereis = this.Owner as XyzSeries3D;
            // The base series peer adds no pairs of its own; derived series peers append theirs to
            // this list.
            List<PropertyValuePair> valuePairs = xyzSeries3DSereis.ListControlProperties();

            return valuePairs;
        }

        /// <inheritdoc />
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }

        /// <inheritdoc />
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <inheritdoc />
        protected sealed override string GetItemStatusCore()
        {
            // In advanced or full mode the item status is the serialized property list; otherwise
            // the default status is used.
            if (AutomationManager.AutomationMode == AutomationMode.Advanced || AutomationManager.AutomationMode == AutomationMode.Full)
            {
                List<PropertyValuePair> kvps = GetCustomPropertyValuesCore();
                return kvps.Serialize();
            }

            return base.GetItemStatusCore();
        }

        protected override string GetHelpTextCore()
        {
            return "XyzSeries3D";
        }
    }
}
