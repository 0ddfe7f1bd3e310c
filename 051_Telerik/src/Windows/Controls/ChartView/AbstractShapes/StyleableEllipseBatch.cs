/*
 * Shape that draws one set of styling across many data points, which callers add to the exposed
 * list.
 */
namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    using System.Collections.Generic;
    using Telerik.Charting;

    internal abstract class StyleableEllipseBatch : StyleableShape, IEllipseBatch
    {
        /// <summary>
        /// Created once and never replaced, so callers change the points by editing this list.
        /// </summary>
        private readonly List<DataPoint> dataPoints;

        public StyleableEllipseBatch()
        {
            this.dataPoints = new List<DataPoint>();
        }
        
        public IList<DataPoint> DataPoints
        {
            get
            {
                return this.dataPoints;
            }
        }
    }
}
