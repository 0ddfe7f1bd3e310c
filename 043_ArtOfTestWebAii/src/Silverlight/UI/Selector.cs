using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.Primitives.Selector.
	/// </summary>
	public class Selector : ItemsControl
	{

		#region constructor & members
	
		public Selector()
		{

		}

		/// <summary>
		/// Reads and writes go through the automation property, so setting this changes the
		/// selection in the live control; a value of -1 from Selector means nothing is selected.
		/// </summary>
		public static AutomationProperty SelectedIndexProperty = new AutomationProperty("SelectedIndex", typeof(int));

		/// <summary>
		/// Gets or sets a value indicating the SelectedIndex of the element.
		/// </summary> 
		public int SelectedIndex
		{
			get { return (int)this.GetProperty(SelectedIndexProperty); }
			set { this.SetProperty(SelectedIndexProperty, value); }
		}


		/// <summary>
		/// May come back null when no path is set, since the cast to string does not throw on null.
		/// </summary>
		public static AutomationProperty SelectedValuePathProperty = new AutomationProperty("SelectedValuePath", typeof(string));

		/// <summary>
		/// Gets or sets a value indicating the SelectedValuePath of the element.
		/// </summary> 
		public string SelectedValuePath
		{
			get { return (string)this.GetProperty(SelectedValuePathProperty); }
			set { this.SetProperty(SelectedValuePathProperty, value); }
		}


		/// <summary>
		/// Nullable because the control allows this to be left unset; a null read means it is not
		/// fixed either way.
		/// </summary>
		public static AutomationProperty IsSynchronizedWithCurrentItemProperty = new AutomationProperty("IsSynchronizedWithCurrentItem", typeof(bool?));

		/// <summary>
		/// Gets or sets a value indicating the IsSynchronizedWithCurrentItem of the element.
		/// </summary> 
		public bool? IsSynchronizedWithCurrentItem
		{
			get { return (bool?)this.GetProperty(IsSynchronizedWithCurrentItemProperty); }
			set { this.SetProperty(IsSynchronizedWithCurrentItemProperty, value); }
		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// The base for list-like selectors; subclasses override GetRealType with their own
			// type name.
			return "System.Windows.Controls.Primitives.Selector, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
