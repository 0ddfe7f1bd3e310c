namespace Telerik.Windows.Controls.Sparklines
{
    /// <summary>
    /// Represents a spark data point for a <see cref="RadScatterSparkline"/>.
    /// </summary>
    public class ScatterDataPoint : VisualDataPoint
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScatterDataPoint"/> class.
        /// </summary>
        public ScatterDataPoint()
        {
            // NaN marks "not yet scaled". A point whose value is null keeps NaN on that axis.
            this.YRelativePoint = double.NaN;
            this.XRelativePoint = double.NaN;
        }

        /// <summary>
        /// Gets or sets the y relative point of this data point. 
        /// </summary>
        public double YRelativePoint
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the x relative point of this data point. 
        /// </summary>
        public double XRelativePoint
        {
            get;
            set;
        }

        internal override void OnXIndexChanged()
        {
            base.OnXIndexChanged();
            this.ReScaleRelativePoint();
        }

        protected override void OnDataRangeChanged()
        {
            this.ReScaleRelativePoint();
        }

        protected override void OnDataValueChanged()
        {
            this.ReScaleRelativePoint();
        }

        /// <summary>
        /// Converts the raw X and Y values into their relative positions within the current ranges.
        /// Each axis is skipped when its value is null, so that axis keeps its previous relative
        /// value.
        /// </summary>
        private void ReScaleRelativePoint()
        {
            if (YValue != null)
            {
                var range = this.YRange;
                // The explicit double cast throws if YValue is boxed as a type other than double.
                this.YRelativePoint = range.ScaleToRange((double)this.YValue);
            }

            if (XValue != null)
            {
                var range = this.XRange;
                this.XRelativePoint = range.ScaleToRange((double)this.XValue);
            }
        }
    }
}
