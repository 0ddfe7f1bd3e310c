/*
 * Adds rising and falling fill brushes to an OHLC shape. Their getters read private caches that
 * OnPropertyChanged refreshes from the effective value. Their setters notify only when the new
 * brush differs from the cached one.
 */
namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    using System.Windows.Media;
    using Telerik.Charting;

    internal abstract class StyleableCandlestick : StyleableOhlc, ICandlestick
    {
        private Brush upFillCache;
        private Brush downFillCache;

        public Brush UpFill
        {
            get
            {
                return this.upFillCache;
            }
            set
            {
                this.SetValue(ShapePropertyKeys.UpFillPropertyKey, value, !object.Equals(this.upFillCache, value));
            }
        }

        public Brush DownFill
        {
            get
            {
                return this.downFillCache;
            }
            set
            {
                this.SetValue(ShapePropertyKeys.DownFillPropertyKey, value, !object.Equals(this.downFillCache, value));
            }
        }

        /// <summary>
        /// Calls base first, so stroke caches in StyleableOhlc and StyleableShape are current
        /// before this layer updates its fills.
        /// </summary>
        protected override void OnPropertyChanged(int propertyKey, object value)
        {
            base.OnPropertyChanged(propertyKey, value);

            if (propertyKey == ShapePropertyKeys.UpFillPropertyKey)
            {
                this.upFillCache = (Brush)value;
            }
            else if (propertyKey == ShapePropertyKeys.DownFillPropertyKey)
            {
                this.downFillCache = (Brush)value;
            }
        }
    }
}
