/*
 * Reports a 3D point series to UI Automation, adding the point size to the property list from the
 * base series peer. The help text and the localized control type are fixed strings.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a <see cref="PointSeries3D"/> to Automation technologies.
    /// <remarks>
    /// This class is not available in Silverlight.
    /// </remarks>
    /// </summary>
    public class PointSeries3DAutomationPeer : XyzSeries3DAutomationPeer
    {
        public PointSeries3DAutomationPeer(PointSeries3D owner)
            : base(owner)
        {
        }

        /// <summary>
        /// The point size is appended only when the owner casts to PointSeries3D; otherwise only
        /// the base entries are returned.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> valuePairs = base.GetCustomPropertyValuesCore();
            PointSeries3D pointSeries = this.Owner as PointSeries3D;
            if (pointSeries != null)
            {
                valuePairs.Add(new PropertyValuePair("PointSize", pointSeries.PointSize));
            }

            return valuePairs;
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            return "point series 3D";
        }

        protected override string GetHelpTextCore()
        {
            return "PointSeries3D";
        }
    }
}
