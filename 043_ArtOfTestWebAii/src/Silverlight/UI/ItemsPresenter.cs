using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.ItemsPresenter.
	/// </summary>
	public class ItemsPresenter : SilverlightTestElement
	{

		#region constructor & members
	
		public ItemsPresenter()
		{

		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Wraps only the type identity; no properties of its own are exposed.
			return "System.Windows.Controls.ItemsPresenter, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
