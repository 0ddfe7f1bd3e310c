using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{

	/// <summary>
	/// Represents a System.Windows.Controls.ScrollContentPresenter.
	/// </summary>
	public class ScrollContentPresenter : ContentPresenter
	{

		#region constructor & members
	
		/// <summary>
		/// Inherits Content from ContentPresenter; only the type identity differs.
		/// </summary>
		public ScrollContentPresenter()
		{

		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Must name ScrollContentPresenter, not its base, or element lookup by type would
			// match the wrong control.
			return "System.Windows.Controls.ScrollContentPresenter, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

		#endregion
	}
}
