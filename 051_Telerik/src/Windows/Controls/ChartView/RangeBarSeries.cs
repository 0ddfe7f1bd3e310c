/*
 * Draws a range series as one rectangle per data point, backed by a RangeBarSeriesModel. Coercion
 * limits CombineMode to None or Cluster. The change callback mirrors the accepted value into a
 * local cache, which the getter returns, and into the model's CombineMode. Legend brushes come
 * from the palette entry or from a representative rectangle. Label connectors are computed by the
 * BarSeries helper, so range bars use the same connector geometry as bar series.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
	using Charting = global::Telerik.Charting;

	public class RangeBarSeries : RangeSeriesBase
	{		
		/// <summary>
		/// Defaults to Cluster; every assigned value first passes through CoerceCombineMode before
		/// the change callback runs.
		/// </summary>
		public static readonly DependencyProperty CombineModeProperty = DependencyPropertyExtensions.Register("CombineMode", typeof(Charting.ChartSeriesCombineMode), typeof(RangeBarSeries), new FrameworkPropertyMetadata(Charting.ChartSeriesCombineMode.Cluster, OnCombineModePropertyChanged, CoerceCombineMode));
        /// <summary>
        /// Starts at Cluster to match the property default, so the getter is correct before any
        /// value is ever set.
        /// </summary>
        private Charting.ChartSeriesCombineMode combineModeCache = Charting.ChartSeriesCombineMode.Cluster;

        internal override void UpdateLegendBrushes()
        {
            // A palette entry supplies the marker's fill and stroke directly.
            PaletteEntry? paletteEntry = this.GetPaletteEntry(this.GetPalette());
            if (paletteEntry != null)
            {
                LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, paletteEntry.Value.Fill, paletteEntry.Value.Stroke);
                return;
            }
			// Fallback to a representative visual's brushes; with no such visual the legend is
			// left as it is.
			IShape visual = this.GetBestVisualForLegendMarkerBrushes();
			
			if (visual != null)
			{
				this.UpdateLegendMarkerFillAndStrokeFromDefaultVisual(visual);
			}
		}
		
		private void UpdateLegendMarkerFillAndStrokeFromDefaultVisual(IShape visual)
		{
			Brush fill = visual.Fill;
			Brush stroke = visual.Stroke;
			LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, fill, stroke);
		}				
		static RangeBarSeries()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RangeBarSeries), new FrameworkPropertyMetadata(typeof(RangeBarSeries)));
		}	
		public RangeBarSeries()
		{
		}
		
		public Charting.ChartSeriesCombineMode CombineMode
		{
			get
			{
				return this.combineModeCache;
			}
			set
			{
				this.SetValue(CombineModeProperty, value);
			}
		}
		
		internal override string Family
		{
			get
			{
				return "Bar";
			}
		}
				internal override bool SupportsDefaultVisuals
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// False means each point gets its own rectangle; no batched shape is used.
		/// </summary>
		internal override bool SupportsShapeBatching
		{
			get
			{
				return false;
			}
		}
		internal override Charting.RangeSeriesBaseModel CreateModel()
		{
			// The model type created here is the one the CombineMode callback casts Model to.
			return new Charting.RangeBarSeriesModel();
		}
		internal override IShape CreateDefaultDataPointVisual()
		{
			return this.sharedRenderTarget.CreateRectangle();
        }		

		protected internal override List<Point> GetLabelConnector(ChartSeriesLabelPositionInfo info)
		{
			// Delegates to the bar series helper so connector points are computed the same way as
			// for ordinary bars.
			return BarSeries.GetBarLabelConnectorsPoints(this, info);
		}
        private static object CoerceCombineMode(DependencyObject target, object value)
        {
            Charting.ChartSeriesCombineMode result = (Charting.ChartSeriesCombineMode)value;
            // Only None and Cluster pass through unchanged; any other enum value is replaced with
            // Cluster before it is stored.
            if(result == Charting.ChartSeriesCombineMode.None || result == Charting.ChartSeriesCombineMode.Cluster)
            {
                return result;
            }

            return Charting.ChartSeriesCombineMode.Cluster;
        }

        private static void OnCombineModePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Reads the effective, already coerced value from the object rather than trusting the
            // raw assigned value.
            Charting.ChartSeriesCombineMode newValue = (Charting.ChartSeriesCombineMode)target.GetValue(args.Property);

            RangeBarSeries series = (RangeBarSeries)target;
            // The model and the cache are updated only on a real change, which keeps the two in
            // step.
            if (series.combineModeCache != newValue)
            {
                ((series.Model as Charting.RangeBarSeriesModel)).CombineMode = newValue;
                series.combineModeCache = newValue;
            }
        }}
}
