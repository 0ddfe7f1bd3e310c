using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a Rad Scatter Sparkline control.
	/// </summary>
	public class RadScatterSparkline : Control
	{
		#region Fields

		private string type;
		private string axisLineVisibility;
		private Color axisStroke;
		private double axisStrokeThickness;
		private double axisWidth;
		private double axisHeight;
		/// <summary>
		/// The list is built once on first read and kept; children added or removed later in the
		/// chart are not seen until a new wrapper is made.
		/// </summary>
		private IList<RadSparklineIndicatorItem> cacheScatterItemList;
		private IList<RadSparklineDiamond> cacheDiamondIndicatorsList;

		#endregion				

		/// <summary>
		/// Initializes a new instance of the RadScatterSparkline class.
		/// </summary>
		public RadScatterSparkline()
        {
		}

		#region Properties		

		/// <summary>
		/// Gets a list of all <see cref="RadSparklineIndicatorItem"/> controls in the current chart.
		/// </summary>
		public IList<RadSparklineIndicatorItem> ScatterItemList
		{
			get
			{
				if (this.cacheScatterItemList == null)
				{
					// Only the first ScatterPanel found is read; any further panels are ignored.
					IList<FrameworkElement> scatterPanelElements = this.Find.AllByType("ScatterPanel");
					if (scatterPanelElements.Count == 0)
					{
						// Null is returned without caching, so the next read searches again, and
						// callers such as IndicatorsNumber must expect null.
						return null;
					}
					IList<FrameworkElement> indicators = scatterPanelElements[0].Children;
					List<RadSparklineIndicatorItem> ResultList = new List<RadSparklineIndicatorItem>();
					foreach (FrameworkElement f in indicators)
					{
						// Every child of the panel is cast, whatever its real type, so the list
						// has one entry per child.
						ResultList.Add(f.CastAs<RadSparklineIndicatorItem>());
					}
					this.cacheScatterItemList = ResultList;
				}
				return this.cacheScatterItemList;
			}
		}

		/// <summary>
		/// Gets a list of all <see cref="RadSparklineDiamond"/> controls in the current chart.
		/// </summary>
		public IList<RadSparklineDiamond> DiamondIndicatorsList
		{
			get
			{
				if (this.cacheDiamondIndicatorsList == null)
				{
					IList<FrameworkElement> scatterPanelElements = this.Find.AllByType("ScatterPanel");
					if (scatterPanelElements.Count == 0)
					{
						return null;
					}
					IList<FrameworkElement> indicators = scatterPanelElements[0].Children;
					List<RadSparklineDiamond> ResultList = new List<RadSparklineDiamond>();
					foreach (FrameworkElement f in indicators)
					{
						// Same children as ScatterItemList, cast to the diamond wrapper instead;
						// both lists therefore have the same count.
						ResultList.Add(f.CastAs<RadSparklineDiamond>());
					}
					this.cacheDiamondIndicatorsList = ResultList;
				}
				return this.cacheDiamondIndicatorsList;
			}
		}

		/// <summary>
		/// Gets the actuall stroke of the axis of the Chart.
		/// </summary>
		public Color AxisStroke
		{
			get
			{
				return this.axisStroke;
			}
		}

		/// <summary>
		/// Gets the color value of the axis stroke.
		/// </summary>
		public string AxisStrokeColorValue
		{
			get
			{
				return Helper.GetColorRGBPatternValue(this.axisStroke);
			}
		}

		/// <summary>
		/// Gets the actuall stroke thickness of the axis of the Chart.
		/// </summary>
		public double AxisStrokeThickness
		{
			get
			{
				return this.axisStrokeThickness;
			}
		}

		/// <summary>
		/// Gets the number of all <see cref="RadSparklineIndicatorItem"/> controls in the current chart.
		/// </summary>
		public double IndicatorsNumber
		{
			get
			{
				// Reads through ScatterItemList, so this fails when no ScatterPanel exists and the
				// list is null.
				return this.ScatterItemList.Count;
			}
		}

		/// <summary>
		/// Gets the number of all <see cref="RadSparklineDiamond"/> controls in the current chart.
		/// </summary>
		public double DiamondIndicatorsNumber
		{
			get
			{
				return this.DiamondIndicatorsList.Count;
			}
		}

		/// <summary>
		/// Gets the Sparkline Chart type - <see cref="SparklineTypes"/>.
		/// </summary>
		public SparklineTypes SparklineType
		{
			get
			{
				// Parses the XamlTag string, so it only works while XamlTag matches a
				// SparklineTypes member name, ignoring case only as Enum.Parse allows.
				return (SparklineTypes)System.Enum.Parse(typeof(SparklineTypes), this.XamlTag);
			}
		}

		/// <summary>
		/// Gets the Scatter Sparkline Chart type - Column, Line, Area, Diamond, Indicator, WinLoss.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return this.type;
			}
		}

		/// <summary>
		/// Gets the visibility of the axis of the Chart - Visible or Collapsed.
		/// </summary>
		public virtual string AxisLineVisibility
		{
			get
			{
				return this.axisLineVisibility;
			}
		}

		/// <summary>
		/// Gets the width of the axis of the Scatter Sparkline Chart.
		/// </summary>
		public double AxisWidth
		{
			get
			{
				return this.axisWidth;
			}
		}

		/// <summary>
		/// Gets the height of the axis of the Scatter Sparkline Chart.
		/// </summary>
		public double AxisHeight
		{
			get
			{
				return this.axisHeight;
			}
		}

		/// <summary>
		/// Gets the root xaml tag of the control <see cref="ArtOfTest.WebAii.Controls.Xaml.IControl.XamlTag"/>.
		/// </summary>
		public override string XamlTag
		{
			get
			{
				return "radscattersparkline";
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Assigns reference of the actual element in the web page to the current RadScatterSparkline.
		/// </summary>
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			// Computed here once, so Type reflects the tag at the time the reference was assigned.
			this.type = this.SparklineType.ToString();
			// Axis values are read from the first Line found and stored; they are snapshots and do
			// not follow later changes on screen.
			Line line = this.Find.ByType<Line>();
			// A stroke that is not a solid color brush leaves the axis color null.
			this.axisStroke = (line.Stroke as SolidColorBrush) == null ? null : (line.Stroke as SolidColorBrush).Color;
			this.axisStrokeThickness = line.StrokeThickness;
			this.axisHeight = line.ActualHeight;
			this.axisWidth = line.ActualWidth;
			this.axisLineVisibility = line.ComputedVisibility.ToString();
		}
		#endregion Pubic methods
	}	
}
