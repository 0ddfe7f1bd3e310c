using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.Primitives.TabPanel.
	/// </summary>
	public class TabPanel : Panel
	{

		#region constructor & members
	
		public TabPanel()
		{

		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// TabPanel is the default container that TabControl.TabItemContainer searches for by
			// type name.
			return "System.Windows.Controls.Primitives.TabPanel, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";	
		}

	}
	#endregion
}
