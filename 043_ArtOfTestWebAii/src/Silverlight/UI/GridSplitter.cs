using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.GridSplitter.
	/// </summary>
	public class GridSplitter : Control
	{

		#region constructor & members
	
		public GridSplitter()
		{

		}

		/// <summary>
		/// When ShowsPreview is true, a drag shows a preview and resizes only on release.
		/// </summary>
		public static AutomationProperty ShowsPreviewProperty = new AutomationProperty("ShowsPreview", typeof(bool));

		/// <summary>
		/// Gets or sets a value indicating the ShowsPreview of the element.
		/// </summary> 
		public bool ShowsPreview
		{
			get { return (bool)this.GetProperty(ShowsPreviewProperty); }
			set { this.SetProperty(ShowsPreviewProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Only ShowsPreview is wrapped; a drag needs the user actions of the base element.
			return "System.Windows.Controls.GridSplitter, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";	
		}

	}
	#endregion
}
