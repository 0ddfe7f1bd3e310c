using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.TabItem.
	/// </summary>
	public class TabItem : ContentControl, ITabItem
	{

		#region constructor & members
	
		public TabItem()
		{

		}

		/// <summary>
		/// Header is read as a string; a tab whose header is not text may not come back as its
		/// visible label, so SelectTab would not find it.
		/// </summary>
		public static AutomationProperty HeaderProperty = new AutomationProperty("Header", typeof(string));

		/// <summary>
		/// Gets or sets a value indicating the Header of the element.
		/// </summary> 
		public string Header
		{
			get { return (string)this.GetProperty(HeaderProperty); }
			set { this.SetProperty(HeaderProperty, value); }
		}


		public static AutomationProperty HasHeaderProperty = new AutomationProperty("HasHeader", typeof(bool));

		/// <summary>
		/// Gets or sets a value indicating the HasHeader of the element.
		/// </summary> 
		public bool HasHeader
		{
			get { return (bool)this.GetProperty(HasHeaderProperty); }
			set { this.SetProperty(HasHeaderProperty, value); }
		}


		/// <summary>
		/// SelectTab reads IsSelected so that a tab already selected is not selected again.
		/// </summary>
		public static AutomationProperty IsSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));

		/// <summary>
		/// Gets or sets a value indicating the IsSelected of the element.
		/// </summary> 
		public bool IsSelected
		{
			get { return (bool)this.GetProperty(IsSelectedProperty); }
			set { this.SetProperty(IsSelectedProperty, value); }
		}


		public static AutomationProperty IsFocusedProperty = new AutomationProperty("IsFocused", typeof(bool));

		/// <summary>
		/// Gets or sets a value indicating the IsFocused of the element.
		/// </summary> 
		public bool IsFocused
		{
			get { return (bool)this.GetProperty(IsFocusedProperty); }
			set { this.SetProperty(IsFocusedProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// Tab items live in System.Windows.Controls, matching TabControl.
			return "System.Windows.Controls.TabItem, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";	
		}

		#endregion
	}
}
