using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.ContentPresenter.
	/// </summary>
	public class ContentPresenter : SilverlightTestElement
	{

		#region constructor & members
	
		public ContentPresenter()
		{

		}

		/// <summary>
		/// Typed as object because content can be any value or element; callers must cast the
		/// result themselves.
		/// </summary>
		public static AutomationProperty ContentProperty = new AutomationProperty("Content", typeof(object));

		/// <summary>
		/// Gets or sets a value indicating the Content of the element.
		/// </summary> 
		public object Content
		{
			// No cast here, so whatever the remote side returns is handed back unchanged,
			// including null.
			get { return this.GetProperty(ContentProperty); }
			set { this.SetProperty(ContentProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			return "System.Windows.Controls.ContentPresenter, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
