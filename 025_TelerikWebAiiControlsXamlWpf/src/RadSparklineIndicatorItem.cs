using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a Rad Sparkline Indicator Item.
	/// </summary>
	public class RadSparklineIndicatorItem : Control
	{
		#region Fields

		private Color color;
		private double width;
		private double height;

		#endregion

		/// <summary>
		/// Initializes a new instance of the RadSparklineIndicatorItem class.
		/// </summary>
		public RadSparklineIndicatorItem()
        {
		}

		#region Properties		

		/// <summary>
		/// Gets the fill color of the actual <see cref="RadSparklineIndicatorItem"/>.
		/// </summary>
		public Color Color
		{
			get
			{
				return this.color;
			}
		}

		/// <summary>
		/// Gets the actuall width of the indicator item.
		/// </summary>
		public double Width
		{
			get
			{
				return this.width;
			}
		}

		/// <summary>
		/// Gets the actuall height of the indicator item.
		/// </summary>
		public double Height
		{
			get
			{
				return this.height;
			}
		}

		/// <summary>
		/// Gets the color value of the indicator item.
		/// </summary>
		public string SparklineIndicatorColorValue
		{
			get
			{
				return Helper.GetColorRGBPatternValue(this.Color);
			}
		}

		/// <summary>
		/// Gets the root xaml tag of the control <see cref="ArtOfTest.WebAii.Controls.Xaml.IControl.XamlTag"/>.
		/// </summary>
		public override string XamlTag
		{
			get
			{
				return "indicatoritem";
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Assigns reference of the actual element in the web page to the current RadSparklineIndicatorItem.
		/// </summary>
		public override void AssignReference(AutomationReference reference)
		{
			base.AssignReference(reference);
			// Color is taken from the first Ellipse; a fill that is not a solid color brush leaves
			// it null.
			SolidColorBrush fill = this.Find.ByType<Ellipse>().Fill as SolidColorBrush;
			this.color = fill == null ? null : fill.Color;
			// Size is the item's own rendered size, not the ellipse's.
			this.width = this.ActualWidth;
			this.height = this.ActualHeight;
		}
		#endregion Public methods
	}	
}
