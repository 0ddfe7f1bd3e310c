using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.ScrollViewer.
	/// </summary>
	public class ScrollViewer : ContentControl
	{

		#region constructor & members
	
		public ScrollViewer()
		{

		}

		public static AutomationProperty HorizontalScrollBarVisibilityProperty = new AutomationProperty("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility));

		/// <summary>
		/// Gets or sets a value indicating the HorizontalScrollBarVisibility of the element.
		/// </summary> 
		public ScrollBarVisibility HorizontalScrollBarVisibility
		{
			get { return (ScrollBarVisibility)this.GetProperty(HorizontalScrollBarVisibilityProperty); }
			set { this.SetProperty(HorizontalScrollBarVisibilityProperty, value); }
		}


		public static AutomationProperty VerticalScrollBarVisibilityProperty = new AutomationProperty("VerticalScrollBarVisibility", typeof(ScrollBarVisibility));

		/// <summary>
		/// Gets or sets a value indicating the VerticalScrollBarVisibility of the element.
		/// </summary> 
		public ScrollBarVisibility VerticalScrollBarVisibility
		{
			get { return (ScrollBarVisibility)this.GetProperty(VerticalScrollBarVisibilityProperty); }
			set { this.SetProperty(VerticalScrollBarVisibilityProperty, value); }
		}


		/// <summary>
		/// HorizontalOffset has only a getter; to scroll, act on the scroll bars or content instead
		/// of setting the offset here.
		/// </summary>
		public static AutomationProperty HorizontalOffsetProperty = new AutomationProperty("HorizontalOffset", typeof(double));

		/// <summary>
		/// Gets a value indicating the HorizontalOffset of the element.
		/// </summary> 
		public double HorizontalOffset
		{
			// Measured in the same units as ScrollableWidth; the offset runs from 0 up to
			// ScrollableWidth.
			get { return (double)this.GetProperty(HorizontalOffsetProperty); }
		}


		/// <summary>
		/// ViewportWidth is the visible width; with an extent of 500 and a viewport of 200,
		/// ScrollableWidth is 300.
		/// </summary>
		public static AutomationProperty ViewportWidthProperty = new AutomationProperty("ViewportWidth", typeof(double));

		/// <summary>
		/// Gets or sets a value indicating the ViewportWidth of the element.
		/// </summary> 
		public double ViewportWidth
		{
			get { return (double)this.GetProperty(ViewportWidthProperty); }
			set { this.SetProperty(ViewportWidthProperty, value); }
		}


		public static AutomationProperty ScrollableWidthProperty = new AutomationProperty("ScrollableWidth", typeof(double));

		/// <summary>
		/// Gets or sets a value indicating the ScrollableWidth of the element.
		/// </summary> 
		public double ScrollableWidth
		{
			get { return (double)this.GetProperty(ScrollableWidthProperty); }
			set { this.SetProperty(ScrollableWidthProperty, value); }
		}


		/// <summary>
		/// The computed visibility is the result of layout, unlike HorizontalScrollBarVisibility,
		/// which is the requested policy such as Auto.
		/// </summary>
		public static AutomationProperty ComputedHorizontalScrollBarVisibilityProperty = new AutomationProperty("ComputedHorizontalScrollBarVisibility", typeof(Visibility));

		/// <summary>
		/// Gets or sets a value indicating the ComputedHorizontalScrollBarVisibility of the element.
		/// </summary> 
		public Visibility ComputedHorizontalScrollBarVisibility
		{
			get { return (Visibility)this.GetProperty(ComputedHorizontalScrollBarVisibilityProperty); }
			set { this.SetProperty(ComputedHorizontalScrollBarVisibilityProperty, value); }
		}

		/// <summary>
		/// Read-only like HorizontalOffset; it runs from 0 to ScrollableHeight.
		/// </summary>
		public static AutomationProperty VerticalOffsetProperty = new AutomationProperty("VerticalOffset", typeof(double));

		/// <summary>
		/// Gets a value indicating the VerticalOffset of the element.
		/// </summary> 
		public double VerticalOffset
		{
			get { return (double)this.GetProperty(VerticalOffsetProperty); }
		}


		public static AutomationProperty ViewportHeightProperty = new AutomationProperty("ViewportHeight", typeof(double));

		/// <summary>
		/// Gets or sets a value indicating the ViewportHeight of the element.
		/// </summary> 
		public double ViewportHeight
		{
			get { return (double)this.GetProperty(ViewportHeightProperty); }
			set { this.SetProperty(ViewportHeightProperty, value); }
		}


		/// <summary>
		/// ScrollableHeight is ExtentHeight minus ViewportHeight; an extent of 800 with a viewport
		/// of 300 gives 500.
		/// </summary>
		public static AutomationProperty ScrollableHeightProperty = new AutomationProperty("ScrollableHeight", typeof(double));

		/// <summary>
		/// Gets or sets a value indicating the ScrollableHeight of the element.
		/// </summary> 
		public double ScrollableHeight
		{
			get { return (double)this.GetProperty(ScrollableHeightProperty); }
			set { this.SetProperty(ScrollableHeightProperty, value); }
		}


		/// <summary>
		/// Use this rather than VerticalScrollBarVisibility to learn whether the bar is actually
		/// shown after layout.
		/// </summary>
		public static AutomationProperty ComputedVerticalScrollBarVisibilityProperty = new AutomationProperty("ComputedVerticalScrollBarVisibility", typeof(Visibility));

		/// <summary>
		/// Gets or sets a value indicating the ComputedVerticalScrollBarVisibility of the element.
		/// </summary> 
		public Visibility ComputedVerticalScrollBarVisibility
		{
			get { return (Visibility)this.GetProperty(ComputedVerticalScrollBarVisibilityProperty); }
			set { this.SetProperty(ComputedVerticalScrollBarVisibilityProperty, value); }
		}


		/// <summary>
		/// ExtentHeight and ExtentWidth give the full content size, so they are at least the
		/// viewport size once content overflows.
		/// </summary>
		public static AutomationProperty ExtentHeightProperty = new AutomationProperty("ExtentHeight", typeof(double));

		/// <summary>
		/// Gets or sets a value indicating the ExtentHeight of the element.
		/// </summary> 
		public double ExtentHeight
		{
			get { return (double)this.GetProperty(ExtentHeightProperty); }
			set { this.SetProperty(ExtentHeightProperty, value); }
		}


		public static AutomationProperty ExtentWidthProperty = new AutomationProperty("ExtentWidth", typeof(double));

		/// <summary>
		/// Gets or sets a value indicating the ExtentWidth of the element.
		/// </summary> 
		public double ExtentWidth
		{
			get { return (double)this.GetProperty(ExtentWidthProperty); }
			set { this.SetProperty(ExtentWidthProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Every value above is fetched from the plugin on each read; nothing is cached in this
			// wrapper.
			return "System.Windows.Controls.ScrollViewer, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
