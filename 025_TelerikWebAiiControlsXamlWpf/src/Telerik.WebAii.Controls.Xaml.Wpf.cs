/*
 * Wraps WPF chart visuals found in an automation tree as test-facing objects that expose geometry,
 * colors and layout values. The three series classes derive from ContinuousSeriesBase. They read
 * their fill from the first entry of Paths and their area outline from the PathGeometry of the
 * second entry. Point lists are built on first read and cached in fields. The point-mark,
 * gridline, curve, label and path wrappers hold one found element and read from it on every
 * access. Candlestick instead copies its size and fill color when a reference is assigned.
 */
using System.Collections.Generic;
using System.Linq;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Point = ArtOfTest.WebAii.Controls.Xaml.Wpf.Point;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	#region SplineAreaSeries
	/// <summary>
	/// Spline area series found by the "splineareaseries" tag. Its fill color comes from Paths[0]
	/// and its outline points come from the first figure of Paths[1].
	/// </summary>
	public  class SplineAreaSeries : ContinuousSeriesBase
	{
		/// <summary>
		/// Filled on the first read of SplineAreaPointsCollection and never reset, so the same
		/// instance keeps returning the first snapshot even if the chart redraws.
		/// </summary>
		List<Point> secondPolylinePointsCollection;
		/// <summary>
		/// Overwritten on each SplineAreaColor read, so it only holds the most recent result.
		/// </summary>
		Color splineAreaColor;
		#region Properties
		public int ZIndex
		{
			get { return base.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
		}
		public Color SplineAreaColor
		{
			get
			{
				// Only a SolidColorBrush yields a color; any other brush type, or no fill, gives
				// null.
				var brush = Paths[0].Fill as SolidColorBrush;
				splineAreaColor = brush == null ? null : brush.Color;
				return splineAreaColor;
			}
		}
		public string SplineAreaSeriesColorValue
		{
			// The color read above, possibly null, is handed to the helper for formatting into its
			// RGB pattern string.
			get { return Helper.GetColorRGBPatternValue(SplineAreaColor); }
		}
		public IList<ChartViewEllipsePointMark> EllipsePointMarks
		{
			get
			{
				// Searches this series' element tree again on each access and wraps every Ellipse
				// found, so the list reflects the tree at call time.
				return Find.AllByType<Ellipse>().Select(ellipse => new ChartViewEllipsePointMark(ellipse)).ToList();
			}
		}
		public IList<ChartViewRectanglePointMark> RectanglePointMarks
		{
			get
			{
				return Find.AllByType<Rectangle>().Select(rectangle => new ChartViewRectanglePointMark(rectangle)).ToList();
			}
		}
		public List<PathFigure> AreaFigures
		{
			get
			{
				// Requires Paths to hold at least two entries with the second's Data being a
				// PathGeometry; otherwise the "as" cast yields null and reading Figures throws.
				return (Paths[1].Data as PathGeometry).Figures;
			}
		}
		public List<Point> SplineAreaPointsCollection
		{
			get
			{
				if (secondPolylinePointsCollection == null)
				{
					// Only the first figure is read; points of any further figures are not
					// included.
					secondPolylinePointsCollection = GetPoints(AreaFigures[0]).ToList();
				}
				return secondPolylinePointsCollection;
			}
		}
		public int EllipsePointMarksCount
		{
			get
			{
				// One less than the number found: six ellipses give 5, and none found gives -1.
				return EllipsePointMarks.Count - 1;
			}
		}
		public int RectanglePointMarksCount
		{
			get
			{
				return RectanglePointMarks.Count - 1;
			}
		}
		public override string XamlTag
		{
			get
			{
				return "splineareaseries";
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Adds nothing beyond the base call; it is the point where per-reference setup would go,
		/// as Candlestick does.
		/// </summary>
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
		}
		#endregion
	}
	#endregion
	#region SplineSeries
	/// <summary>
	/// Spline line series found by the "splineseries" tag. It exposes point marks and stacking
	/// order but no fill or outline points.
	/// </summary>
	public  class SplineSeries : ContinuousSeriesBase
	{
		#region Properties
		public int ZIndex
		{
			get { return base.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
		}
		public IList<ChartViewEllipsePointMark> EllipsePointMarks
		{
			get
			{
				return Find.AllByType<Ellipse>().Select(ellipse => new ChartViewEllipsePointMark(ellipse)).ToList();
			}
		}
		public IList<ChartViewRectanglePointMark> RectanglePointMarks
		{
			get
			{
				return Find.AllByType<Rectangle>().Select(rectangle => new ChartViewRectanglePointMark(rectangle)).ToList();
			}
		}
		public override string XamlTag
		{
			get
			{
				return "splineseries";
			}
		}
		public int EllipsePointMarksCount
		{
			get
			{
				// Same count-minus-one rule as the area series: four ellipses found return 3.
				return EllipsePointMarks.Count - 1;
			}
		}
		public int RectanglePointMarksCount
		{
			get
			{
				return RectanglePointMarks.Count - 1;
			}
		}
		#endregion
		#region Public Methods
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
		}
		#endregion
	}
	#endregion
	#region StepAreaSeries
	/// <summary>
	/// Step area series found by the "stepareaseries" tag. Besides the first outline figure, it can
	/// gather the points of every figure in the base class's Figures into one list.
	/// </summary>
	public  class StepAreaSeries : ContinuousSeriesBase
	{
		/// <summary>
		/// Cache for StepAreaAllPointsCollection; the next field is the separate cache for
		/// StepAreaAllPointsCollectionSecondPath.
		/// </summary>
		List<Point> allFiguresPointsCollection;
		List<Point> allFiguresPointsCollectionSecondPath;
		List<Point> firstPolylinePointsCollection;
		List<Point> pointsCollection;
		List<Point> secondFigurePointsCollection;
		Color stepAreaColor;
		#region Properties
		public int ZIndex
		{
			get { return base.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
		}
		public Color StepAreaColor
		{
			get
			{
				// A non-solid or missing fill on Paths[0] gives a null color.
				var brush = Paths[0].Fill as SolidColorBrush;
				stepAreaColor = brush == null ? null : brush.Color;
				return stepAreaColor;
			}
		}
		public string StepAreaSeriesColorValue
		{
			get { return Helper.GetColorRGBPatternValue(StepAreaColor); }
		}
		public IList<ChartViewEllipsePointMark> EllipsePointMarks
		{
			get
			{
				return Find.AllByType<Ellipse>().Select(ellipse => new ChartViewEllipsePointMark(ellipse)).ToList();
			}
		}
		public IList<ChartViewRectanglePointMark> RectanglePointMarks
		{
			get
			{
				return Find.AllByType<Rectangle>().Select(rectangle => new ChartViewRectanglePointMark(rectangle)).ToList();
			}
		}
		public List<PathFigure> StepAreaFigures
		{
			get
			{
				return (Paths[1].Data as PathGeometry).Figures;
			}
		}
		public List<Point> StepAreaPointsCollection
		{
			get
			{
				// Computed once from the first figure of Paths[1], then reused.
				if (firstPolylinePointsCollection == null)
				{
					firstPolylinePointsCollection = GetPoints(StepAreaFigures[0]).ToList();
				}
				return firstPolylinePointsCollection;
			}
		}
		public List<Point> StepAreaAllPointsCollectionSecondPath
		{
			get
			{
				// Built from the base class's Figures, the same source as
				// StepAreaAllPointsCollection, but held in its own cache, so the two lists are
				// separate objects.
				if (allFiguresPointsCollectionSecondPath == null)
				{
					int previousCount = 0;
					List<Point> pointCollectionOfFigure = new List<Point>();
					// Points are concatenated in figure order: figures with 3 and 4 points give 7,
					// the first figure's points first. With no figures the field stays null, so
					// null is returned and the next read tries again.
					for (int i = 0; i < Figures.Count; i++)
					{
						pointCollectionOfFigure = GetPoints(Figures[i]).ToList();
						if (allFiguresPointsCollectionSecondPath == null)
						{
							allFiguresPointsCollectionSecondPath = new List<Point>();
							allFiguresPointsCollectionSecondPath.AddRange(pointCollectionOfFigure);
							continue;
						}
						previousCount = allFiguresPointsCollectionSecondPath.Count;
						// Inserting at the current count appends, keeping earlier figures' points
						// ahead of later ones.
						allFiguresPointsCollectionSecondPath.InsertRange(previousCount, pointCollectionOfFigure);
					}
				}
				return allFiguresPointsCollectionSecondPath;
			}
		}
		public List<Point> StepAreaAllPointsCollection
		{
			get
			{
				if (allFiguresPointsCollection == null)
				{
					int previousCount = 0;
					List<Point> pointCollectionOfFigure = new List<Point>();
					// The first figure creates the list, and each later figure is appended after
					// it.
					for (int i = 0; i < Figures.Count; i++)
					{
						pointCollectionOfFigure = GetPoints(Figures[i]).ToList();
						if (allFiguresPointsCollection == null)
						{
							allFiguresPointsCollection = new List<Point>();
							allFiguresPointsCollection.AddRange(pointCollectionOfFigure);
							continue;
						}
						previousCount = allFiguresPointsCollection.Count;
						allFiguresPointsCollection.InsertRange(previousCount, pointCollectionOfFigure);
					}
				}
				return allFiguresPointsCollection;
			}
		}
		public int EllipsePointMarksCount
		{
			get
			{
				return EllipsePointMarks.Count - 1;
			}
		}
		public int RectanglePointMarksCount
		{
			get
			{
				return RectanglePointMarks.Count - 1;
			}
		}
		public override string XamlTag
		{
			get
			{
				return "stepareaseries";
			}
		}
		#endregion
		#region Public Methods
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
		}
		#endregion
	}
	#endregion
	#region Candlestick
	/// <summary>
	/// Candlestick shape. Its width, height and fill color are captured in AssignReference, while
	/// canvas position and stacking order are read each time they are requested.
	/// </summary>
	public  class Candlestick : Shape
	{
		Color color;
		/// <summary>
		/// Zero until AssignReference has run, as is candlestickHeight.
		/// </summary>
		double candlestickWidth;
		double candlestickHeight;
		#region Properties
		public Color Color
		{
			get { return color; }
		}
		public string CandlestickSeriesColorValue
		{
			get { return Helper.GetColorRGBPatternValue(Color); }
		}
		public double CandlestickWidth
		{
			get { return candlestickWidth; }
		}
		public double CandlestickHeight
		{
			get { return candlestickHeight; }
		}
		public double CanvasLeft
		{
			get { return base.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
		}
		public double CanvasTop
		{
			get { return base.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
		}
		public int ZIndex
		{
			// Stacking order is read as an attached property, with
			// "System.Windows.Controls.Panel" as the owner type.
			get { return base.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
		}
		public override string XamlTag
		{
			get
			{
				return "candlestick";
			}
		}
		#endregion
		#region Public Methods
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			// Copies the actual size once, right after the base has bound the element, so later
			// resizing is not reflected.
			candlestickHeight = base.ActualHeight;
			candlestickWidth = base.ActualWidth;
			var brush = base.Fill as SolidColorBrush;
			// A non-solid or missing fill stores null, which the color getters then return.
			color = brush == null ? null : brush.Color;
		}
		#endregion
	}
	#endregion
	#region ChartViewConcentricCurves
	/// <summary>
	/// Wraps one Ellipse drawn as a ring. Its color comes from the stroke rather than the fill,
	/// along with its size, thickness and canvas position.
	/// </summary>
	public  class ChartViewConcentricCurves
	{
		public ChartViewConcentricCurves(Ellipse curve)
		{
			this.Curve = curve;
		}
		#region Properties
		public Ellipse Curve { get; private set; }
		public double CurveHeight
		{
			get { return Curve.Height; }
		}
		public double CurveWidth
		{
			get { return Curve.Width; }
		}
		public double CurveStrokeThickness
		{
			get { return Curve.StrokeThickness; }
		}
		public double CanvasLeft
		{
			get { return Curve.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
		}
		public double CanvasTop
		{
			get { return Curve.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
		}
		public Color CurveColor
		{
			get
			{
				var brush = Curve.Stroke as SolidColorBrush;
				if (brush != null)
				{
					return brush.Color;
				}
				return null;
			}
		}
		public string CurveColorValue
		{
			get { return Helper.GetColorRGBPatternValue(CurveColor); }
		}
		#endregion
	}
	#endregion
	#region ChartViewCrosshairLabel
	/// <summary>
	/// Wraps a crosshair Label and reads its size, text, visibility and brush colors from that
	/// label.
	/// </summary>
	public  class ChartViewCrosshairLabel : Control
	{
		public ChartViewCrosshairLabel(Label label)
		{
			this.Label = label;
		}
		#region Properties
		public Label Label { get; private set; }
		public double CrosshairLabelHeight
		{
			get { return Label.ActualHeight; }
		}
		public double CrosshairLabelWidth
		{
			get { return Label.ActualWidth; }
		}
		public string CrosshairLabelContent
		{
			get { return Label.TextBlockContent.ToString(); }
		}
		public Visibility Visibility
		{
			get { return Label.Visibility; }
		}
		public Color BackgroundColor
		{
			get
			{
				// Only solid background and foreground brushes give a color; other brush types
				// return null.
				var brush = Label.Background as SolidColorBrush;
				if (brush != null)
				{
					return brush.Color;
				}
				return null;
			}
		}
		public Color ForegroundColor
		{
			get
			{
				var brush = Label.Foreground as SolidColorBrush;
				if (brush != null)
				{
					return brush.Color;
				}
				return null;
			}
		}
		#endregion
	}
	#endregion
	#region ChartViewEllipsePointMark
	/// <summary>
	/// Wraps one Ellipse used as a data point mark. Its color is taken from the fill, and null is
	/// returned for a non-solid or missing fill.
	/// </summary>
	public  class ChartViewEllipsePointMark
	{
		public ChartViewEllipsePointMark(Ellipse ellipse)
		{
			this.Ellipse = ellipse;
		}
		#region Properties
		public Ellipse Ellipse { get; private set; }
		public double Width
		{
			get { return Ellipse.Width; }
		}
		public double Height
		{
			get { return Ellipse.Height; }
		}
		public Color EllipsePMColor
		{
			get
			{
				var brush = Ellipse.Fill as SolidColorBrush;
				if (brush != null)
				{
					return brush.Color;
				}
				return null;
			}
		}
		#endregion
	}
	#endregion
	#region ChartViewGridlines
	/// <summary>
	/// Wraps one gridline Line, exposing its end coordinates, stroke thickness, visibility and
	/// stroke color.
	/// </summary>
	public  class ChartViewGridlines
	{
		public ChartViewGridlines(Line gridline)
		{
			this.Gridline = gridline;
		}
		#region Properties
		public Line Gridline { get; private set; }
		public Visibility Visibility
		{
			get { return Gridline.Visibility; }
		}
		public double GridlineX1Value
		{
			get { return Gridline.X1; }
		}
		public double GridlineX2Value
		{
			get { return Gridline.X2; }
		}
		public double GridlineY1Value
		{
			get { return Gridline.Y1; }
		}
		public double GridlineY2Value
		{
			get { return Gridline.Y2; }
		}
		public double GridlineStrokeThickness
		{
			get { return Gridline.StrokeThickness; }
		}
		public Color GridlineColor
		{
			get
			{
				var brush = Gridline.Stroke as SolidColorBrush;
				if (brush != null)
				{
					return brush.Color;
				}
				return null;
			}
		}
		public string GridlineColorValue
		{
			// Formats GridlineColor, which can be null when the stroke is not a solid brush.
			get { return Helper.GetColorRGBPatternValue(GridlineColor); }
		}
		#endregion
	}
	#endregion
	#region ChartViewPathItem
	/// <summary>
	/// Wraps one Path and reads its canvas position, stacking order and solid fill color from the
	/// wrapped path, not from this control.
	/// </summary>
	public  class ChartViewPathItem : ContentControl
	{
		public ChartViewPathItem(Path path)
		{
			this.Path = path;
		}
		#region Properties
		public Path Path { get; private set; }
		public double CanvasLeft
		{
			get { return Path.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
		}
		public double CanvasTop
		{
			get { return Path.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
		}
		public int ZIndex
		{
			get { return Path.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
		}
		public Color Color
		{
			get
			{
				var brush = Path.Fill as SolidColorBrush;
				if (brush != null)
				{
					return brush.Color;
				}
				return null;
			}
		}
		#endregion
	}
	#endregion

}
