/*
 * Keeps a legend item's marker brushes in step with two attached brush properties, Fill and
 * Stroke, set on a binder. Each change callback stores the new brush in its cache field. If a
 * legend item is attached, the callback then pushes both cached brushes to that item together.
 */
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls.Legend;

namespace Telerik.Windows.Controls.ChartView
{
    internal class LegendBrushBinder : DependencyObject
    {
        public static readonly DependencyProperty FillProperty = DependencyProperty.RegisterAttached("Fill", typeof(Brush), typeof(LegendBrushBinder), new PropertyMetadata(new PropertyChangedCallback(LegendBrushBinder.FillChanged)));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.RegisterAttached("Stroke", typeof(Brush), typeof(LegendBrushBinder), new PropertyMetadata(new PropertyChangedCallback(LegendBrushBinder.StrokeChanged)));
        /// <summary>
        /// The caches let each callback pass the other brush, which its own change args do not
        /// carry.
        /// </summary>
        internal Brush fillCache;
        internal Brush strokeCache;
        internal LegendItem legendItem;

        private static void FillChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            LegendBrushBinder binder = (LegendBrushBinder)target;
            binder.fillCache = (Brush)args.NewValue;
            // With no legend item yet, the new brush is only cached.
            if (binder.legendItem != null)
            {
                LegendHelper.UpdateLegendMarkerFillAndStroke(binder.legendItem, binder.fillCache, binder.strokeCache);
            }
        }

        private static void StrokeChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            LegendBrushBinder binder = (LegendBrushBinder)target;
            binder.strokeCache = (Brush)args.NewValue;
            if (binder.legendItem != null)
            {
                LegendHelper.UpdateLegendMarkerFillAndStroke(binder.legendItem, binder.fillCache, binder.strokeCache);
            }
        }
    }
}
