/*
 * Binds each source item to an XyzDataPoint3D by reading the X, Y and Z values through three
 * optional DataPointBinding objects. Changing any binding re-reads the values for all bound
 * entries through OnBindingChanged, without recreating the points. Items that are numbers, arrays,
 * Size or Point get no values, because their Process overrides are empty, so those points stay
 * blank.
 */
using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class XyzSeriesDataSource3D : ChartSeriesDataSource
    {        
        #region Fields

        private DataPointBinding xValueBinding;
        private DataPointBinding yValueBinding;
        private DataPointBinding zValueBinding;

        #endregion
        
        internal DataPointBinding XValueBinding
        {
            get
            {
                return this.xValueBinding;
            }
            set
            {
                // Compares by reference, so setting the same binding object again does not trigger
                // a refresh.
                if (this.xValueBinding == value)
                {
                    return;
                }

                this.xValueBinding = value;
                this.OnBindingChanged();
            }
        }

        internal DataPointBinding YValueBinding
        {
            get
            {
                return this.yValueBinding;
            }
            set
            {
                if (this.yValueBinding == value)
                {
                    return;
                }

                this.yValueBinding = value;
                this.OnBindingChanged();
            }
        }

        internal DataPointBinding ZValueBinding
        {
            get
            {
                return this.zValueBinding;
            }
            set
            {
                if (this.zValueBinding == value)
                {
                    return;
                }

                this.zValueBinding = value;
                this.OnBindingChanged();
            }
        }

        /// <summary>
        /// A missing binding sets its coordinate to null rather than keeping the old value, so
        /// removing a binding clears that coordinate on the next refresh. The cast expects
        /// CreateDataPoint to return an XyzDataPoint3D or a subtype, as both overrides here do.
        /// </summary>
        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            XyzDataPoint3D dataPoint = (XyzDataPoint3D)binding.DataPoint;
            dataPoint.XValue = this.xValueBinding != null ? this.xValueBinding.GetValue(binding.DataItem) : null;
            dataPoint.YValue = this.yValueBinding != null ? this.yValueBinding.GetValue(binding.DataItem) : null;
            dataPoint.ZValue = this.zValueBinding != null ? this.zValueBinding.GetValue(binding.DataItem) : null;
        }

        protected override IDataPoint CreateDataPoint()
        {
            return new XyzDataPoint3D();
        }


        protected override void ProcessDouble(IDataPoint point, double? value)
        {
        }

        protected override void ProcessDoubleArray(IDataPoint point, double[] values)
        {
        }

        protected override void ProcessNullableDoubleArray(IDataPoint point, double?[] values)
        {
        }

        protected override void ProcessSize(IDataPoint point, Size size)
        {
        }

        protected override void ProcessPoint(IDataPoint dataPoint, Point point)
        {
        }
    }
}
