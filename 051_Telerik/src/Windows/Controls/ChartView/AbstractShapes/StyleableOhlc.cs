/*
 * Adds rising and falling stroke brushes to a styleable shape. Values live in the shared key
 * store, and private caches are kept in step by OnPropertyChanged. Setters skip notification when
 * the brush equals the cached one.
 */
namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    using System.Windows.Media;
    using Telerik.Charting;

    internal abstract class StyleableOhlc : StyleableShape, IOhlc
    {
        private Brush upStrokeCache;
        private Brush downStrokeCache;

        public Brush UpStroke
        {
            get
            {
                return this.upStrokeCache;
            }
            set
            {
                this.SetValue(ShapePropertyKeys.UpStrokePropertyKey, value, !object.Equals(this.upStrokeCache, value));
            }
        }

        public Brush DownStroke
        {
            get
            {
                return this.downStrokeCache;
            }
            set
            {
                this.SetValue(ShapePropertyKeys.DownStrokePropertyKey, value, !object.Equals(this.downStrokeCache, value));
            }
        }

        /// <summary>
        /// Unknown keys fall through to the base call, which handles stroke, fill, thickness,
        /// visibility and z-index.
        /// </summary>
        protected override void OnPropertyChanged(int propertyKey, object value)
        {
            base.OnPropertyChanged(propertyKey, value);

            if (propertyKey == ShapePropertyKeys.UpStrokePropertyKey)
            {
                this.upStrokeCache = (Brush)value;
            }
            else if (propertyKey == ShapePropertyKeys.DownStrokePropertyKey)
            {
                this.downStrokeCache = (Brush)value;
            }
        }
    }
}
