using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a Rad Sparkline Column.
	/// </summary>
	public class RadSparklineColumn : Control
	{
		#region Fields

		private Color color;
		private double columnWidth;
		private double columnHeight;

		#endregion

		/// <summary>
		/// Initializes a new instance of the RadSparklineColumn class.
		/// </summary>
		public RadSparklineColumn()
        {
		}

		#region Properties		

		/// <summary>
		/// Gets the fill color of the actual <see cref="RadSparklineColumn"/>.
		/// </summary>
		public Color Color
		{
			get
			{
				return this.color;
			}
		}

		/// <summary>
		/// Gets the color value of the column.
		/// </summary>
		public string SparklineColumnColorValue
		{
			get
			{
				return Helper.GetColorRGBPatternValue(this.Color);
			}
		}

		/// <summary>
		/// Gets the actuall width of the column.
		/// </summary>
		public double ColumnWidth
		{
			get
			{
				return this.columnWidth;
			}
		}

		/// <summary>
		/// Gets the actuall height of the column.
		/// </summary>
		public double ColumnHeight
		{
			get
			{
				return this.columnHeight;
			}
		}

		/// <summary>
		/// Gets the root xaml tag of the control <see cref="ArtOfTest.WebAii.Controls.Xaml.IControl.XamlTag"/>.
		/// </summary>
		public override string XamlTag
		{
			get
			{
				return "column";
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Assigns reference of the actual element in the web page to the current RadSparklineColumn.
		/// </summary>
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			// Size and color come from the first Rectangle inside the column and are captured only
			// when the reference is assigned.
			Rectangle column = this.Find.ByType<Rectangle>();
			// Non-solid fills give a null color, which SparklineColumnColorValue then formats.
			this.color = (column.Fill as SolidColorBrush) == null ? null : (column.Fill as SolidColorBrush).Color;
            this.columnWidth = column.ActualWidth;
			this.columnHeight = column.ActualHeight;
		}
		#endregion Pubic methods
	}	
}
