/*
 * Reports a 3D bar series to UI Automation with its display direction and origin value added to
 * the property list from the base series peer. The help text and the localized control type are
 * fixed strings.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a <see cref="BarSeries3D"/> to Automation technologies.
    /// <remarks>
    /// This class is not available in Silverlight.
    /// </remarks>
    /// </summary>
    public class BarSeries3DAutomationPeer : XyzSeries3DAutomationPeer
    {
        public BarSeries3DAutomationPeer(BarSeries3D owner)
            : base(owner)
        {
        }

        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> valuePairs = base.GetCustomPropertyValuesCore();
            // The as cast lets an owner that is not a BarSeries3D fall back to the base properties
            // alone; the bar entries are appended after the base entries.
            BarSeries3D barSeries = this.Owner as BarSeries3D;
            if (barSeries != null)
            {
                valuePairs.Add(new PropertyValuePair("DisplayDirection", barSeries.DisplayDirection));
                valuePairs.Add(new PropertyValuePair("OriginValue", barSeries.OriginValue));
            }

            return valuePairs;
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            return "bar series 3D";
        }

        protected override string GetHelpTextCore()
        {
            return "BarSeries3D";
        }
    }
}
