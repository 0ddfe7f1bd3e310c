/*
 * Wrappers over a WPF chart's visual tree for UI automation. Each class names its element through
 * XamlTag and exposes the shapes beneath it: text blocks, ellipses, lines, rectangles, paths and
 * content presenters. Most collection properties run a fresh Find search on every read, so counts
 * and lists reflect the tree at that moment. The three axis classes instead take a snapshot in
 * AssignReference. After the base call binds the element, they look up one ellipse or line and
 * copy its size, endpoints, stroke thickness and solid color into fields that later getters return
 * unchanged.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Automation;
    using Telerik.WebAii;
    using Telerik.WebAii.Controls;
    using Telerik.WebAii.Controls.Xaml;
    using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
    using Canvas = ArtOfTest.WebAii.Controls.Xaml.Wpf.Canvas;
    using ContentPresenter = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentPresenter;
    using Ellipse = ArtOfTest.WebAii.Controls.Xaml.Wpf.Ellipse;
    using Line = ArtOfTest.WebAii.Controls.Xaml.Wpf.Line;
    using Path = ArtOfTest.WebAii.Controls.Xaml.Wpf.Path;
    using Rectangle = ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle;
    using TextBlock = ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock;


    /// <summary>
    /// Gives pie and doughnut series and the labels grouped per series. Nothing is stored, so every
    /// property searches the live tree again.
    /// </summary>
    public class RadPieChart : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {

        public RadPieChart() { }

        // Properties
        public IList<PieSeries> PieSeries
        {
            // Each read runs Find.AllByType anew, and PieSeriesCount repeats that search just to
            // count. Holding on to the returned list avoids extra searches when checking several
            // items.
            get { return Find.AllByType<PieSeries>(); }
        }

        public int PieSeriesCount
        {
            get { return PieSeries.Count; }
        }

        public IList<DoughnutSeries> DoughnutSeries
        {
            get { return Find.AllByType<DoughnutSeries>(); }
        }

        public int DoughnutSeriesCount
        {
            get { return DoughnutSeries.Count; }
        }

        public IList<IList<ChartViewSeriesItemLabel>> SeriesItemLabels
        {
            get {
                // Labels are read from the canvas named "labelContainer". Its child named
                // "renderSurface" is skipped, and every other child becomes one inner list made
                // from its own children, each cast to TextBlock and wrapped. For example, a
                // container holding renderSurface plus two canvases with 3 and 4 text blocks
                // yields two lists of 3 and 4 labels.
                return Find.ByName<Canvas>("labelContainer").Children.Where(p => p.Name != "renderSurface").Select(p =>
                p.Children.Select(label => new ChartViewSeriesItemLabel(label.As<TextBlock>())).ToArray()).ToList<IList<ChartViewSeriesItemLabel>>();
            }
        }

        public int PieLabelsCount
        {
            // Counts only the first label group. If the container has no child besides
            // renderSurface, the outer list is empty and indexing element 0 throws
            // ArgumentOutOfRangeException.
            get { return SeriesItemLabels[0].Count; }
        }

        public override string XamlTag
        {
            // Lowercase form of the control's type name. Every class in this namespace returns its
            // own tag in the same style.
            get { return "radpiechart"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            // Only delegates to the base class. No values are captured here, because every
            // property of this chart reads the tree when asked.
            base.AssignReference(reference);
        }
    }

    /// <summary>
    /// Polar grid line annotation: its ellipses are treated as concentric curves and its text
    /// blocks as axis labels.
    /// </summary>
    public class PolarAxisGridLineAnnotation : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {

        public PolarAxisGridLineAnnotation() { }

        public IList<ChartViewConcentricCurves> Annotations
        {
            get
            {
                // Every ellipse the search returns beneath this annotation becomes one curve
                // wrapper, in the order the search yields them.
                return this.Find.AllByType<Ellipse>().Select(curve => new ChartViewConcentricCurves(curve)).ToList(); 
            }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList(); 
            }
        }

        public override string XamlTag
        {
            get { return "polaraxisgridlineannotation"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }

    /// <summary>
    /// Polar plot band annotation: each Path beneath it is treated as one band, and its text blocks
    /// as labels.
    /// </summary>
    public class PolarAxisPlotBandAnnotation : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {

        public PolarAxisPlotBandAnnotation() { }

        public IList<ChartViewPolarPlotBand> PlotBands
        {
            get 
            {
                // Bands are recognized only by element type, so any Path inside the annotation
                // counts as a band.
                return this.Find.AllByType<Path>().Select(plotband => new ChartViewPolarPlotBand(plotband)).ToList();
            }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        public override string XamlTag
        {
            get { return "polaraxisplotbandannotation"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }

    /// <summary>
    /// Custom polar annotation whose content is reached through a single content presenter.
    /// </summary>
    public class PolarCustomAnnotation : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {

        public PolarCustomAnnotation() { }

        public ChartViewContentPresenter ContentPresenter
        {
            // A new wrapper is built around the presenter on each read; no instance is kept
            // between reads.
            get { return new ChartViewContentPresenter(this.Find.ByType<ContentPresenter>()); }
        }

        public override string XamlTag
        {
            get { return "polarcustomannotation"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }        
    }

    /// <summary>
    /// Radial grid line annotation. Its Line elements use the same gridline wrapper as
    /// PolarChartGrid.Gridlines.
    /// </summary>
    public class RadialAxisGridLineAnnotation : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {

        public RadialAxisGridLineAnnotation() { }

        public IList<ChartViewGridlines> Lines
        {
            get
            {
                // Every Line beneath the annotation becomes one gridline, so the list length
                // equals the number of lines found.
                return this.Find.AllByType<Line>().Select(gridline => new ChartViewGridlines(gridline)).ToList();
            }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList(); 
            }
        }

        public override string XamlTag
        {
            get { return "radialaxisgridlineannotation"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }

    /// <summary>
    /// Radial plot band annotation, built the same way as the polar one: Path shapes become bands
    /// and text blocks become labels.
    /// </summary>
    public class RadialAxisPlotBandAnnotation : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {

        public RadialAxisPlotBandAnnotation() { }

        public IList<ChartViewPolarPlotBand> PlotBands
        {
            get
            {
                return this.Find.AllByType<Path>().Select(plotband => new ChartViewPolarPlotBand(plotband)).ToList();
            }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        public override string XamlTag
        {
            get { return "radialaxisplotbandannotation"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }

    /// <summary>
    /// Categorical radial axis, whose axis line is drawn as an ellipse. The ellipse geometry is
    /// captured once, while labels, ticks and title are searched on every read.
    /// </summary>
    public class CategoricalRadialAxis : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// These four fields are set only by AssignReference. Before that call they hold 0 and
        /// null.
        /// </summary>
        private double radialAxisLineHeight;
        private double radialAxisLineWidth;
        private double radialAxisLineStrokeThickness;
        private Color radialAxisLineColor;
        public CategoricalRadialAxis() { }

        public double RadialAxisLineHeight
        {
            get { return this.radialAxisLineHeight; }
        }

        public double RadialAxisLineWidth
        {
            get { return this.radialAxisLineWidth; }
        }

        public Color RadialAxisLineColor
        {
            get { return this.radialAxisLineColor; }
        }

        public string RadialAxisLineColorValue
        {
            // The pattern string comes from Helper. If the stroke was not a solid brush, a null
            // color is passed in.
            get { return Helper.GetColorRGBPatternValue(this.RadialAxisLineColor); }
        }

        public double RadialAxisLineStrokeThickness
        {
            get { return this.radialAxisLineStrokeThickness; }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                // Every text block under the axis counts as a label, including any inside the
                // title presenter if it contains one.
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        public int LabelsCount
        {
            get { return this.Labels.Count; }
        }

        public IList<ChartViewAxisTick> Ticks
        {
            get
            {
                // Ticks are found as Rectangle elements; any rectangle inside the axis is counted
                // as a tick.
                return this.Find.AllByType<Rectangle>().Select(tick => new ChartViewAxisTick(tick)).ToList();
            }
        }

        public int TicksCount
        {
            get { return this.Ticks.Count; }
        }

        public ChartViewContentPresenter TitlePresenter
        {
            get { return new ChartViewContentPresenter(this.Find.ByType<ContentPresenter>()); }
        }

        public override string XamlTag
        {
            get { return "categoricalradialaxis"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Snapshot step: the base reference must be assigned first so Find searches inside
            // this element. The ellipse found is read once, so later layout changes are not seen
            // until AssignReference runs again.
            var ellipse = this.Find.ByType<Ellipse>();
            this.radialAxisLineHeight = ellipse.ActualHeight;
            this.radialAxisLineWidth = ellipse.ActualWidth;
            this.radialAxisLineStrokeThickness = ellipse.StrokeThickness;
            // Stroke can be a brush other than SolidColorBrush. The "as" cast then yields null and
            // the color stays null instead of throwing.
            this.radialAxisLineColor = (ellipse.Stroke as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush) == null ? null : (ellipse.Stroke as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush).Color;
        }
    }

    /// <summary>
    /// Numeric radial axis, which mirrors CategoricalRadialAxis field for field. Only its XamlTag
    /// differs.
    /// </summary>
    public class NumericRadialAxis : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        private double radialAxisLineHeight;
        private double radialAxisLineWidth;
        private double radialAxisLineStrokeThickness;
        private Color radialAxisLineColor;

        public NumericRadialAxis() { }

        public double RadialAxisLineHeight
        {
            get { return this.radialAxisLineHeight; }
        }

        public double RadialAxisLineWidth
        {
            get { return this.radialAxisLineWidth; }
        }

        public Color RadialAxisLineColor
        {
            get { return this.radialAxisLineColor; }
        }

        public string RadialAxisLineColorValue
        {
            get { return Helper.GetColorRGBPatternValue(this.RadialAxisLineColor); }
        }

        public double RadialAxisLineStrokeThickness
        {
            get { return this.radialAxisLineStrokeThickness; }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        public int LabelsCount
        {
            get { return this.Labels.Count; }
        }

        public IList<ChartViewAxisTick> Ticks
        {
            get
            {
                return this.Find.AllByType<Rectangle>().Select(tick => new ChartViewAxisTick(tick)).ToList();
            }
        }

        public int TicksCount
        {
            get { return this.Ticks.Count; }
        }

        public ChartViewContentPresenter TitlePresenter
        {
            get { return new ChartViewContentPresenter(this.Find.ByType<ContentPresenter>()); }
        }

        public override string XamlTag
        {
            get { return "numericradialaxis"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Same snapshot as in the categorical axis. Height, width and thickness come from the
            // ellipse found here and are not refreshed by later reads.
            var ellipse = this.Find.ByType<Ellipse>();
            this.radialAxisLineHeight = ellipse.ActualHeight;
            this.radialAxisLineWidth = ellipse.ActualWidth;
            this.radialAxisLineStrokeThickness = ellipse.StrokeThickness;
            // A non-solid stroke leaves the color null, and RadialAxisLineColorValue then formats
            // a null color.
            this.radialAxisLineColor = (ellipse.Stroke as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush) == null ? null : (ellipse.Stroke as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush).Color;
        }
    }

    /// <summary>
    /// Polar axis whose axis line is a Line. Its endpoints, thickness and color are captured in
    /// AssignReference, while labels, ticks and title are searched on demand.
    /// </summary>
    public class PolarAxis : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        /// <summary>
        /// The four endpoint fields hold the Line's X1, X2, Y1 and Y2 as read at AssignReference
        /// time, and 0 before that.
        /// </summary>
        private double _X1Value;

        private double _X2Value;

        private double _Y1Value;

        private double _Y2Value;

        private double axisLineStrokeThickness;

        private Color axisLineColor;

        public PolarAxis() { }

        public double X1Value
        {
            get { return this._X1Value; }
        }

        public double X2Value
        {
            get { return this._X2Value; }
        }

        public double Y1Value
        {
            get { return this._Y1Value; }
        }

        public double Y2Value
        {
            get { return this._Y2Value; }
        }

        public Color AxisLineColor
        {
            get { return this.axisLineColor; }
        }

        public string AxisLineColorValue
        {
            get { return Helper.GetColorRGBPatternValue(this.AxisLineColor); }
        }

        public double AxisLineStrokeThickness
        {
            get { return this.axisLineStrokeThickness; }
        }

        public IList<ChartViewAxisLabel> Labels
        {
            get
            {
                return this.Find.AllByType<TextBlock>().Select(label => new ChartViewAxisLabel(label)).ToList();
            }
        }

        /// <summary>
        /// LabelsCount returns the exact labels count that visibly appear on the PolarAxis as
        /// we have one more label which is moved out of the view.
        /// </summary>
        public int LabelsCount
        {
            // Subtracts one from the raw text block count. For example, 6 text blocks found gives
            // 5, and if none are found the result is -1.
            get { return this.Labels.Count - 1; }
        }

        public IList<ChartViewAxisTick> Ticks
        {
            get
            {
                // Any Rectangle beneath the axis is wrapped as a tick, so TicksCount equals the
                // number of rectangles.
                return this.Find.AllByType<Rectangle>().Select(tick => new ChartViewAxisTick(tick)).ToList();
            }
        }

        public int TicksCount
        {
            get { return this.Ticks.Count; }
        }

        public ChartViewContentPresenter TitlePresenter
        {
            get { return new ChartViewContentPresenter(this.Find.ByType<ContentPresenter>()); }
        }

        public override string XamlTag
        {
            get { return "polaraxis"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Requires the base assignment first so the search is scoped to this axis. The Line
            // returned supplies all four endpoints and the stroke thickness in one snapshot.
            var line = this.Find.ByType<Line>();
            this._X1Value = line.X1;
            this._X2Value = line.X2;
            this._Y1Value = line.Y1;
            this._Y2Value = line.Y2;
            this.axisLineStrokeThickness = line.StrokeThickness;
            // Only a SolidColorBrush stroke yields a color; any other brush leaves axisLineColor
            // null.
            this.axisLineColor = (line.Stroke as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush) == null ? null : (line.Stroke as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush).Color;
        }        
    }

    /// <summary>
    /// Polar plot grid, read as four shape kinds: lines as gridlines, rectangles as striplines,
    /// ellipses as concentric curves and paths as path striplines. Each count repeats its own
    /// search.
    /// </summary>
    public class PolarChartGrid : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {

        public PolarChartGrid() { }

        public IList<ChartViewGridlines> Gridlines
        {
            get
            {
                return this.Find.AllByType<Line>().Select(gridline => new ChartViewGridlines(gridline)).ToList();
            }
        }

        public int GridlinesCount
        {
            get { return this.Gridlines.Count; }
        }

        public IList<ChartViewStriplines> Striplines
        {
            get
            {
                // Rectangles are taken to be striplines purely by type, so the count includes
                // every rectangle inside the grid.
                return this.Find.AllByType<Rectangle>().Select(stripline => new ChartViewStriplines(stripline)).ToList();
            }
        }

        public int StriplinesCount
        {
            get { return this.Striplines.Count; }
        }

        public IList<ChartViewConcentricCurves> ConcentricCurves
        {
            get
            {
                return this.Find.AllByType<Ellipse>().Select(curve => new ChartViewConcentricCurves(curve)).ToList(); 
            }
        }

        public int ConcentricCurvesCount
        {
            get { return this.ConcentricCurves.Count; }
        }

        public IList<ChartViewPieSlice> PathStriplines
        {
            get
            {
                // Path striplines reuse the pie slice wrapper, so each Path is exposed through
                // ChartViewPieSlice.
                return this.Find.AllByType<Path>().Select(slice => new ChartViewPieSlice(slice)).ToList();
            }
        }

        public int PathStriplinesCount
        {
            get  { return this.PathStriplines.Count; }
        }

        public override string XamlTag
        {
            get { return "polarchartgrid"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }

    /// <summary>
    /// Polar area series. Its fill color is read from the first path of the series each time the
    /// color is requested.
    /// </summary>
    public class PolarAreaSeries : ContinuousSeriesBase
    {
        /// <summary>
        /// Overwritten on every PolarAreaColor read, so it only mirrors the most recent read.
        /// </summary>
        private Color polarAreaColor;

        public PolarAreaSeries() { }

        public Color PolarAreaColor
        {
            get
            {
                // Takes the fill of Paths[0]. An empty Paths collection makes the indexer throw,
                // and a fill that is not a SolidColorBrush gives a null color.
                this.polarAreaColor = (this.Paths[0].Fill as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush) == null ? null : (this.Paths[0].Fill as ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush).Color;
                return this.polarAreaColor;
            }
        }

        public string PolarAreaSeriesColorValue
        {
            get
            {
                // Reads PolarAreaColor again, which re-inspects the first path's fill before
                // formatting it.
                return Helper.GetColorRGBPatternValue(this.PolarAreaColor);
            }
        }

        public int ZIndex
        {
            // Reads the WPF attached property Panel.ZIndex from this series by owner type name and
            // property name, and returns it as an int.
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        public override string XamlTag
        {
            get { return "polarareaseries"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }

    /// <summary>
    /// Polar line series. Beyond the base continuous series it adds only ZIndex and its XamlTag.
    /// </summary>
    public class PolarLineSeries : ContinuousSeriesBase
    {

        public PolarLineSeries() { }

        public int ZIndex
        {
            // Same attached Panel.ZIndex lookup as in PolarAreaSeries.
            get { return this.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        public override string XamlTag
        {
            get { return "polarlineseries"; }
        }

        // Methods
        public override void AssignReference(AutomationReference reference)
        {
            // Only delegates to the base series. This class captures no values of its own.
            base.AssignReference(reference);
        }
    }
}
