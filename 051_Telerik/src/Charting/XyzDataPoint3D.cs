/*
 * Data point carrying one value per axis. Each setter compares with Object.Equals, so reassigning
 * an equal boxed value raises nothing. A real change goes through OnPropertyChanged, which clears
 * that axis's plot info and its cached layout slot before notifying listeners. GetRelevantValue
 * maps an axis type to its value, and the tooltip text shows missing values as N/A.
 */
using System;

namespace Telerik.Charting
{
    /// <summary>
    /// Represents a data-point with XYZ values.
    /// </summary>
    public class XyzDataPoint3D : DataPoint3D
    {
        #region Member Fields

        /// <summary>
        /// Substituted for null values in the default tooltip text.
        /// </summary>
        private const string NotAvailableString = "N/A";

        private object xValue;
        private object yValue;
        private object zValue;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the x-value.
        /// </summary>
        /// <value>The x value.</value>
        public object XValue
        {
            get
            {
                return this.xValue;
            }
            set
            {
                // Object.Equals compares boxed values by value, so setting 5 after 5 is ignored
                // while setting 5 after 5.0 counts as a change.
                if (!Object.Equals(this.xValue, value))
                {
                    this.xValue = value;
                    this.OnPropertyChanged(XValuePropertyName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the y-value.
        /// </summary>
        /// <value>The y value.</value>
        public object YValue
        {
            get
            {
                return this.yValue;
            }
            set
            {
                if (!Object.Equals(this.yValue, value))
                {
                    this.yValue = value;
                    this.OnPropertyChanged(YValuePropertyName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the z-value.
        /// </summary>
        /// <value>The z value.</value>
        public object ZValue
        {
            get
            {
                return this.zValue;
            }
            set
            {
                if (!Object.Equals(this.zValue, value))
                {
                    this.zValue = value;
                    this.OnPropertyChanged(ZValuePropertyName);
                }
            }
        }
        #endregion
        /// <summary>
        /// Picks the value stored for the given axis.
        /// </summary>
        internal override object GetRelevantValue(Axis3DType axisType)
        {
            switch (axisType)
            {
                case Axis3DType.X:
                    return this.XValue;
                case Axis3DType.Y:
                    return this.YValue;
                case Axis3DType.Z:
                    return this.ZValue;
                // Any value outside X, Y and Z falls back to the Z value.
                default:
                    return this.ZValue;
            }
        }

        /// <summary>
        /// Format item {0} is the line separator, so X=1, Y=null, Z=3 gives three lines: "X: 1",
        /// "Y: N/A", "Z: 3".
        /// </summary>
        internal override string GetDefaultTooltipValue()
        {
            return String.Format("X: {1}{0}Y: {2}{0}Z: {3}", Environment.NewLine, this.xValue ?? NotAvailableString, this.yValue ?? NotAvailableString, this.zValue ?? NotAvailableString);
        }
    }
}
