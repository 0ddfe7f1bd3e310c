using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	/// <summary>
	/// Represents a System.Windows.Controls.ToolTip.
	/// </summary>
	public class ToolTip : ContentControl
	{

		#region constructor & members
	
		public ToolTip()
		{

		}

		/// <summary>
		/// The tooltip offsets move it relative to its placement target; they are separate from the
		/// ScrollViewer offsets of the same name.
		/// </summary>
		public static AutomationProperty HorizontalOffsetProperty = new AutomationProperty("HorizontalOffset", typeof(double));

		/// <summary>
		/// Gets or sets a value indicating the HorizontalOffset of the element.
		/// </summary> 
		public double HorizontalOffset
		{
			get { return (double)this.GetProperty(HorizontalOffsetProperty); }
			set { this.SetProperty(HorizontalOffsetProperty, value); }
		}


		/// <summary>
		/// IsOpen reports whether the tooltip is currently shown on the live control; setting it
		/// opens or closes it remotely.
		/// </summary>
		public static AutomationProperty IsOpenProperty = new AutomationProperty("IsOpen", typeof(bool));

		/// <summary>
		/// Gets or sets a value indicating the IsOpen of the element.
		/// </summary> 
		public bool IsOpen
		{
			get { return (bool)this.GetProperty(IsOpenProperty); }
			set { this.SetProperty(IsOpenProperty, value); }
		}


		public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));

		/// <summary>
		/// Gets or sets a value indicating the VerticalOffset of the element.
		/// </summary> 
		public double VerticalOffset
		{
			get { return (double)this.GetProperty(VerticalOffsetProperty); }
			set { this.SetProperty(VerticalOffsetProperty, value); }
		}


		/// <summary>
		/// Placement decides what the offsets are measured from, so the same offset values land
		/// differently under another PlacementMode.
		/// </summary>
		public static AutomationProperty PlacementProperty = new AutomationProperty("Placement", typeof(PlacementMode));

		/// <summary>
		/// Gets or sets a value indicating the Placement of the element.
		/// </summary> 
		public PlacementMode Placement
		{
			get { return (PlacementMode)this.GetProperty(PlacementProperty); }
			set { this.SetProperty(PlacementProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Derives from ContentControl, so the tooltip's text is read through the inherited
			// Content.
			return "System.Windows.Controls.ToolTip, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
