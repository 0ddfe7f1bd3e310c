using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.VirtualizingStackPanel.
	/// </summary>
	public class VirtualizingStackPanel : VirtualizingPanel, IVirtualizingStackPanel
	{

		#region constructor & members
	
		public VirtualizingStackPanel()
		{

		}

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
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			return "System.Windows.Controls.VirtualizingStackPanel, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

		#endregion

		#region IVirtualizingStackPanel Members

		/// <summary>
		/// These members use the generic GetProperty, which converts the value to the type given
		/// rather than casting the returned object.
		/// </summary>
		public bool CanHorizontallyScroll
		{
			get { return this.GetProperty<bool>(CanHorzontallyScrollProperty); }
			set { this.SetProperty(CanHorzontallyScrollProperty, value); }
		}

		public bool CanVerticallyScroll
		{
			get { return this.GetProperty<bool>(CanVerticallyScrollProperty); }
			set { this.SetProperty(CanVerticallyScrollProperty, value); }
		}

		public double ExtentHeight
		{
			get { return this.GetProperty<double>(ExtentHeightProperty); }
		}

		public double ExtentWidth
		{
			get { return this.GetProperty<double>(ExtentWidthProperty); }
		}

		public double HorizontalOffset
		{
			get { return this.GetProperty<double>(HorizontalOffsetProperty); }
		}

		/// <summary>
		/// The field name is spelled CanHorzontallyScrollProperty but registers
		/// "CanHorizontallyScroll"; only the string must match the remote property.
		/// </summary>
		public static AutomationProperty CanHorzontallyScrollProperty = new AutomationProperty("CanHorizontallyScroll", typeof(bool));

		public static AutomationProperty CanVerticallyScrollProperty = new AutomationProperty("CanVerticallyScroll", typeof(bool));

		/// <summary>
		/// These property fields are declared after the properties that use them; static
		/// initializers run before any instance exists, so the order does not matter.
		/// </summary>
		public static AutomationProperty ExtentHeightProperty = new AutomationProperty("ExtentHeight", typeof(double));

		public static AutomationProperty ExtentWidthProperty = new AutomationProperty("ExtentWidth", typeof(double));

		public static AutomationProperty HorizontalOffsetProperty = new AutomationProperty("HorizontalOffset", typeof(double));

		public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));

		public static AutomationProperty ViewportHeightProperty = new AutomationProperty("ViewportHeight", typeof(double));

		public static AutomationProperty ViewportWidthProperty = new AutomationProperty("ViewportWidth", typeof(double));


		public double VerticalOffset
		{
			get { return this.GetProperty<double>(VerticalOffsetProperty); }
		}

		/// <summary>
		/// Gets the item offset for the Item that appears in the top of the viewport for a virtualized panel.
		/// The value is zero if the control is not in virtualization mode.
		/// This value changes as items are added at the top or items are removed at the top.
		/// </summary>
		public int ViewportOffset
		{
			get
			{
				// Asks the managed proxy rather than a property, because the index of the top item
				// in a virtualized panel is not exposed as a plain property; the Application must
				// be a SilverlightApp.
				return ((SilverlightProxy)((SilverlightApp)this.Application).ManagedProxy).GetVirtualizedViewportOffset(this);
			}
		}

		public double ViewportHeight
		{
			get { return this.GetProperty<double>(ViewportHeightProperty); }
		}

		public double ViewportWidth
		{
			get { return this.GetProperty<double>(ViewportWidthProperty); }
		}

	

		/// <summary>
		/// Offsets have no setters on this wrapper; scrolling goes through a remote call to the
		/// control's SetVerticalOffset method.
		/// </summary>
		public void SetVerticalOffset(double offset)
		{
			// In a virtualized vertical stack panel the offset counts items, not pixels, so 3
			// scrolls the fourth item to the top.
			this.InvokeMethod("SetVerticalOffset", new object[]{offset});
		}

		#endregion
	}
}
