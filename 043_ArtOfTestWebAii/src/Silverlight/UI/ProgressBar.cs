using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.ProgressBar.
	/// </summary>
	public class ProgressBar : RangeBase
	{

		#region constructor & members
	
		public ProgressBar()
		{

		}

		/// <summary>
		/// While IsIndeterminate is true, Value from RangeBase does not show progress.
		/// </summary>
		public static AutomationProperty IsIndeterminateProperty = new AutomationProperty("IsIndeterminate", typeof(bool));

		/// <summary>
		/// Gets or sets a value indicating the IsIndeterminate of the element.
		/// </summary> 
		public bool IsIndeterminate
		{
			get { return (bool)this.GetProperty(IsIndeterminateProperty); }
			set { this.SetProperty(IsIndeterminateProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Lives in System.Windows, unlike Calendar and TabControl, which live in
			// System.Windows.Controls with another key.
			return "System.Windows.Controls.ProgressBar, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
