using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.WebBrowser.
	/// </summary>
	public class WebBrowser : SilverlightTestElement
	{

		#region constructor & members
	
		public WebBrowser()
		{

		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Only the type identity is exposed; no browser properties or actions are wrapped
			// here.
			return "System.Windows.Controls.WebBrowser, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
