/*
 * Reports a 3D surface series to UI Automation, adding its point size and display direction to the
 * property list from the base series peer. The help text and the localized control type are fixed
 * strings.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes a <see cref="SurfaceSeries3D"/> to Automation technologies.
    /// <remarks>
    /// This class is not available in Silverlight.
    /// </remarks>
    /// </summary>
    public class SurfaceSeries3DAutomationPeer : XyzSeries3DAutomationPeer
    {
        public SurfaceSeries3DAutomationPeer(SurfaceSeries3D owner)
            : base(owner)
	    { }

        /// <summary>
        /// Both entries are appended after the base entries and only when the owner casts to
        /// SurfaceSeries3D; any other owner gets the base list alone.
        /// </summary>
        internal override List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            List<PropertyValuePair> valuePairs = base.GetCustomPropertyValuesCore();
            SurfaceSeries3D surfaceSeries = this.Owner as SurfaceSeries3D;
            if (surfaceSeries != null)
            {
                valuePairs.Add(new PropertyValuePair("PointSize", surfaceSeries.PointSize));
                valuePairs.Add(new PropertyValuePair("DisplayDirection", surfaceSeries.DisplayDirection));
            }

            return valuePairs;
        }

        /// <inheritdoc />
        protected override string GetLocalizedControlTypeCore()
        {
            return "surface series 3D";
        }

        protected override string GetHelpTextCore()
        {
            return "SurfaceSeries3D";
        }
    }
}
