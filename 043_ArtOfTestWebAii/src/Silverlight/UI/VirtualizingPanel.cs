using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.VirtualizingPanel.
	/// </summary>
	public class VirtualizingPanel : Panel
	{

		#region constructor & members
	
		public VirtualizingPanel()
		{

		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// The base for the virtualizing panels; the virtualization members live on the stack
			// panel.
			return "System.Windows.Controls.VirtualizingPanel, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
