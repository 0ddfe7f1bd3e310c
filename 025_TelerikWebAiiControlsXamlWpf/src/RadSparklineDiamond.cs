using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	/// <summary>
	/// Represents a Rad Sparkline Diamond.
	/// </summary>
	public class RadSparklineDiamond : Control
	{
		#region Fields

		private Color color;
		private double width;
		private double height;

		#endregion

		/// <summary>
		/// Initializes a new instance of the RadSparklineDiamond class.
		/// </summary>
		public RadSparklineDiamond()
        {
		}

		#region Properties		

		/// <summary>
		/// Gets the fill color of the actual <see cref="RadSparklineDiamond"/>.
		/// </summary>
		public Color Color
		{
			get
			{
				return this.color;
			}
		}

		/// <summary>
		/// Gets the color value of the diamond.
		/// </summary>
		public string SparklineDiamondColorValue
		{
			get
			{
				return Helper.GetColorRGBPatternValue(this.Color);
			}
		}

		/// <summary>
		/// Gets the actuall width of the diamond.
		/// </summary>
		public double Width
		{
			get
			{
				return this.width;
			}
		}

		/// <summary>
		/// Gets the actuall height of the diamond.
		/// </summary>
		public double Height
		{
			get
			{
				return this.height;
			}
		}

		/// <summary>
		/// Gets the root xaml tag of the control <see cref="ArtOfTest.WebAii.Controls.Xaml.IControl.XamlTag"/>.
		/// </summary>
		public override string XamlTag
		{
			get
			{
				return "diamond";
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Assigns reference of the actual element in the web page to the current RadSparklineDiamond.
		/// </summary>
		public override void AssignReference(AutomationReference reference)
		{
			// Nothing is read here, so Color, Width and Height keep their default values.
			base.AssignReference(reference);
		}
		#endregion Public methods
	}	
}
