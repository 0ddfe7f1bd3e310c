using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
namespace ArtOfTest.WebAii.Silverlight.UI
{
	
	/// <summary>
	/// Represents a System.Windows.Controls.Primitives.CalendarItem.
	/// </summary>
	public class CalendarItem : Control
	{

		#region constructor & members
	
		public CalendarItem()
		{

		}


		/// <summary>
		/// Gets the type of the control/element.
		/// </summary>
		/// <returns>The element/control type.</returns>
		public override string GetRealType()
		{
			// A template part of the calendar; it is exposed only so it can be found by type.
			return "System.Windows.Controls.Primitives.CalendarItem, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";	
		}

	}
	#endregion
}
