using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a Rad Win Loss Sparkline control.
	/// </summary>
	public class RadWinLossSparkline : Control
	{
		#region Fields

		private string type;
		private string axisLineVisibility;
		private Color axisStroke;
		private double axisStrokeThickness;
		private double axisWidth;
		private double axisHeight;
		/// <summary>
		/// Cached on first read like the scatter lists; later column changes are not seen.
		/// </summary>
		private IList<RadSparklineColumn> cacheColumnList;

		#endregion				

		/// <summary>
		/// Initializes a new instance of the RadWinLossSparkline class.
		/// </summary>
		public RadWinLossSparkline()
        {
		}

		#region Properties		

		/// <summary>
		/// Gets a list of all <see cref="RadSparklineColumn"/> controls in the current chart.
		/// </summary>
		public IList<RadSparklineColumn> ColumnList
		{
			get
			{
				if (this.cacheColumnList == null)
				{
					// Only the first ColumnsPanel is used, and each of its children becomes one
					// column entry.
					IList<FrameworkElement> columnsPanelElements = this.Find.AllByType("ColumnsPanel");
					if (columnsPanelElements.Count == 0)
					{
						// Null is not cached, so a later read searches again; ColumnsNumber fails
						// while this is null.
						return null;
					}
					IList<FrameworkElement> columns = columnsPanelElements[0].Children;
					List<RadSparklineColumn> ResultList = new List<RadSparklineColumn>();
					foreach (FrameworkElement f in columns)
					{
						ResultList.Add(f.CastAs<RadSparklineColumn>());
					}
					this.cacheColumnList = ResultList;
				}
				return this.cacheColumnList;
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
		/// Gets the number of all <see cref="RadSparklineColumn"/> controls in the current chart.
		/// </summary>
		public double ColumnsNumber
		{
			get
			{
				return this.ColumnList.Count;
			}
		}

		/// <summary>
		/// Gets the Sparkline Chart type - <see cref="SparklineTypes"/>.
		/// </summary>
		public SparklineTypes SparklineType
		{
			get
			{
				// Depends on XamlTag naming a SparklineTypes member.
				return (SparklineTypes)System.Enum.Parse(typeof(SparklineTypes), this.XamlTag);
			}
		}

		/// <summary>
		/// Gets the Win Loss Sparkline Chart type - Column, Line, Area, Diamond, Indicator, WinLoss. 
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
		/// Gets the width of the axis of the Win Loss Sparkline Chart.
		/// </summary>
		public double AxisWidth
		{
			get
			{
				return this.axisWidth;
			}
		}

		/// <summary>
		/// Gets the height of the axis of the Win Loss Sparkline Chart.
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
				return "radwinlosssparkline";
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Assigns reference of the actual element in the web page to the current RadWinLossSparkline.
		/// </summary>
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			this.type = this.SparklineType.ToString();
			// Axis stroke, size and visibility come from the first Line and are stored at
			// assignment time only.
			Line line = this.Find.ByType<Line>();
			this.axisStroke = (line.Stroke as SolidColorBrush) == null ? null : (line.Stroke as SolidColorBrush).Color;
			this.axisStrokeThickness = line.StrokeThickness;
			this.axisHeight = line.ActualHeight;
			this.axisWidth = line.ActualWidth;
			this.axisLineVisibility = line.ComputedVisibility.ToString();
		}
		#endregion Pubic methods
	}	
}
