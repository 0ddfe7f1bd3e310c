using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.HeaderedItemsControl.
	/// </summary>
	public class HeaderedItemsControl : ItemsControl
	{

		#region constructor & members
	
		public HeaderedItemsControl()
		{

		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// The base for controls with a header and items; only its type identity is added.
			return "System.Windows.Controls.HeaderedItemsControl, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";	
		}

	}
	#endregion
}
