using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.Primitives.Thumb.
	/// </summary>
	public class Thumb : Control
	{

		#region constructor & members
	
		public Thumb()
		{

		}

		/// <summary>
		/// IsDragging is exposed with a setter, but it reflects drag state on the live control, so
		/// a read shows whether a drag is in progress.
		/// </summary>
		public static AutomationProperty IsDraggingProperty = new AutomationProperty("IsDragging", typeof(bool));

		/// <summary>
		/// Gets or sets a value indicating the IsDragging of the element.
		/// </summary> 
		public bool IsDragging
		{
			get { return (bool)this.GetProperty(IsDraggingProperty); }
			set { this.SetProperty(IsDraggingProperty, value); }
		}


		/// <summary>
		/// Read from the remote control each time, so the value can change between two reads as
		/// focus moves.
		/// </summary>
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
			// Thumb derives from Control, not ButtonBase, so it offers no click helper of its own.
			return "System.Windows.Controls.Primitives.Thumb, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";	
		}

	}
	#endregion
}
