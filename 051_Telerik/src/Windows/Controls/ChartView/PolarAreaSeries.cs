using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using Telerik.Windows.Automation.Peers;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a series that visualizes the data points on the chart as sectors that are segments of an area between a connected line and the 0-departure axis.
    /// </summary>
    public class PolarAreaSeries : PolarLineSeries, IFilledSeries
    {
        /// <summary>
        /// Identifies the <see cref="Fill"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(PolarAreaSeries),
                new PropertyMetadata(null, OnFillChanged));

        /// <summary>
        /// This is the same object as radialRenderer, typed as RadialAreaRenderer so the overrides
        /// below need no cast.
        /// </summary>
        internal RadialAreaRenderer areaRenderer;

        static PolarAreaSeries()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PolarAreaSeries), new FrameworkPropertyMetadata(typeof(PolarAreaSeries)));
        }

        bool IFilledSeries.IsFillSetLocally
        {
            get
            {
                return this.IsLocalValueSet(FillProperty);
            }
        }

        /// <summary>
        /// Gets or sets whether the series will sort the data points into an ascending order according to the Value and Angle properties.
        /// This property is suitable for series that accept data from different sources, whose order of addition to the CLR collection is not predetermined.
        /// </summary>
        public override bool AutoSortPoints
        {
            get
            {
                // Reads the same renderer object that the base property reads, so the base and
                // override paths stay in step.
                return this.areaRenderer.autoSortPoints;
            }
            set
            {
                this.areaRenderer.autoSortPoints = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this series should be a closed path and form a polygon.
        /// </summary>
        /// <value>Default value is False.</value>
        public override bool IsClosed
        {
            get
            {
                return this.areaRenderer.isClosed;
            }
            set
            {
                this.areaRenderer.isClosed = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Brush" /> that paints the pie sectors.
        /// </summary>
        public Brush Fill
        {
            get
            {
                return this.GetValue(FillProperty) as Brush;
            }
            set
            {
                this.SetValue(FillProperty, value);
            }
        }

        internal override string Family
        {
            get
            {
                return "PolarArea";
            }
        }

        public PolarAreaSeries()
        {
            // By this point the base constructor has already called the overridden CreateRenderer,
            // so the cast returns the RadialAreaRenderer created there.
            this.areaRenderer = (radialRenderer as RadialAreaRenderer);
        }

        internal override void UpdateLegendBrushes()
        {
            // The area fill and its outline share one path shape, so the legend uses the fill and
            // the stroke of that shape.
            LegendHelper.UpdateLegendMarkerFillAndStroke(this.LegendItem, this.strokeShape.Fill, this.strokeShape.Stroke);
        }

        internal override StrokedSeriesRenderer CreateRenderer()
        {
            return new RadialAreaRenderer() { autoSortPoints = true, comparer = AngleComparer.Instance };
        }

        internal override void ApplyPaletteCore()
        {
            // The base call has already decided the stroke. An explicit Fill only skips the fill
            // step and does not undo the palette stroke.
            base.ApplyPaletteCore();

            if (this.Fill != null)
            {
                return;
            }

            PaletteEntry? paletteEntry = this.GetPaletteEntry(this.GetPalette());

            if (paletteEntry.HasValue)
            {
                this.strokeShape.Fill = paletteEntry.Value.Fill;
            }
            else
            {
                // Clearing the value lets the style or the shape defaults supply the fill.
                this.strokeShape.ClearValue(ShapePropertyKeys.FillPropertyKey);
            }
        }

        internal override void OnRenderTargetAttached(IRenderTarget renderTarget)
        {
            base.OnRenderTargetAttached(renderTarget);
            // This must come after the base call, because the base call is what creates
            // strokeShape.
            this.strokeShape.Fill = this.Fill;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new PolarAreaSeriesAutomationPeer(this);
            }
        }

        private static void OnFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PolarAreaSeries series = d as PolarAreaSeries;

            if (series.strokeShape == null)
            {
                return;
            }

            Brush brush = (Brush)e.NewValue;

            if (brush != null)
            {
                series.strokeShape.Fill = brush;
            }
            else
            {
                series.strokeShape.ClearValue(ShapePropertyKeys.FillPropertyKey);
            }

            // Apply the palette again so that a cleared Fill falls back to the palette fill.
            if (series.isPaletteApplied)
            {
                series.UpdatePalette(true);
            }
        }
    }
}
