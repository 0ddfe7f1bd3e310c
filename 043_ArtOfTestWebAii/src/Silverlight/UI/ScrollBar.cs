using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.Primitives.ScrollBar.
	/// </summary>
	public class ScrollBar : RangeBase
	{

		#region constructor & members
	
		public ScrollBar()
		{

		}

		/// <summary>
		/// Shares the name "Orientation" with VirtualizingStackPanel but is a separate static; each
		/// class resolves its own property.
		/// </summary>
		public static AutomationProperty OrientationProperty = new AutomationProperty("Orientation", typeof(Orientation));

		/// <summary>
		/// Gets or sets a value indicating the Orientation of the element.
		/// </summary> 
		public Orientation Orientation
		{
			get { return (Orientation)this.GetProperty(OrientationProperty); }
			set { this.SetProperty(OrientationProperty, value); }
		}


		/// <summary>
		/// ViewportSize is a double in the control's range units, not in pixels, and sits beside
		/// Minimum and Maximum from RangeBase.
		/// </summary>
		public static AutomationProperty ViewportSizeProperty = new AutomationProperty("ViewportSize", typeof(double));

		/// <summary>
		/// Gets or sets a value indicating the ViewportSize of the element.
		/// </summary> 
		public double ViewportSize
		{
			get { return (double)this.GetProperty(ViewportSizeProperty); }
			set { this.SetProperty(ViewportSizeProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Inherits Value, Minimum and Maximum from RangeBase, so only the scroll-specific
			// properties are added here.
			return "System.Windows.Controls.Primitives.ScrollBar, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
