using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.Border.
	/// </summary>
	public class Border : SilverlightTestElement
	{

		#region constructor & members
	
		public Border()
		{

		}

		/// <summary>
		/// Each wrapper reads and writes the live control through its automation property, so the
		/// string name must match the property name on the Silverlight control exactly.
		/// </summary>
		public static AutomationProperty BorderBrushProperty = new AutomationProperty("BorderBrush", typeof(Brush));

		/// <summary>
		/// Gets or sets a value indicating the border brush of the border.
		/// </summary> 
		public Brush BorderBrush
		{
			// The cast assumes the remote value arrives as a Brush; a null brush gives null here
			// rather than an exception.
			get { return (Brush)this.GetProperty(BorderBrushProperty); }
			set { this.SetProperty(BorderBrushProperty, value); }
		}


		public static AutomationProperty BorderThicknessProperty = new AutomationProperty("BorderThickness", typeof(Thickness));

		/// <summary>
		/// Gets or sets a value indicating the border thickness of the border.
		/// </summary> 
		public Thickness BorderThickness
		{
			get { return (Thickness)this.GetProperty(BorderThicknessProperty); }
			set { this.SetProperty(BorderThicknessProperty, value); }
		}

		public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));

		/// <summary>
		/// Gets or sets a value indicating the Background of the border.
		/// </summary> 
		public Brush Background
		{
			get { return (Brush)this.GetProperty(BackgroundProperty); }
			set { this.SetProperty(BackgroundProperty, value); }
		}

		public static AutomationProperty CornerRadiusProperty = new AutomationProperty("CornerRadius", typeof(CornerRadius));

		/// <summary>
		/// Gets or sets a value indicating the CornerRadius of the border.
		/// </summary> 
		public CornerRadius CornerRadius
		{
			get { return (CornerRadius)this.GetProperty(CornerRadiusProperty); }
			set { this.SetProperty(CornerRadiusProperty, value); }
		}

		public static AutomationProperty PaddingProperty = new AutomationProperty("Padding", typeof(Thickness));

		/// <summary>
		/// Gets or sets a value indicating the Padding of the border.
		/// </summary> 
		public Thickness Padding
		{
			get { return (Thickness)this.GetProperty(PaddingProperty); }
			set { this.SetProperty(PaddingProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// GetRealType returns the assembly-qualified name of the Silverlight type this wrapper
			// stands for, so it must match the type name, assembly and key of the control in the
			// plugin.
			return "System.Windows.Controls.Border, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
