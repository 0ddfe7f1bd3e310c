using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
using ArtOfTest.WebAii.TestTemplates;
using Browser=ArtOfTest.WebAii.Core.Browser;

namespace ArtOfTest.WebAii.Silverlight.UI
{
	///<summary>
	/// An automation element that wraps a DatePicker instance
	///</summary>
	public class DatePicker : Control, global::ArtOfTest.WebAii.Controls.Xaml.IDatePicker 
	{
			
		/// <summary>
		/// Returns a pointer to the datepicker's toggle popup button
		/// </summary>
		/// <remarks>
		/// This member was added by the developer!
		/// </remarks>
		public virtual global::ArtOfTest.WebAii.Controls.Xaml.IButton TogglePopupButton
		{
			get
			{
				return XamlControlHelper.FindElementByName(this, "Button").CastAs<global::ArtOfTest.WebAii.Controls.Xaml.IButton>();
			}
		}
		/// <summary>
		/// Gets the date picker's text box
		/// </summary>
		public virtual global::ArtOfTest.WebAii.Controls.Xaml.IDatePickerTextBox PickerTextBox
		{
			get
			{
				return XamlControlHelper.FindElementByName(this, "TextBox").CastAs<global::ArtOfTest.WebAii.Controls.Xaml.IDatePickerTextBox>();
			}
		}
					
		/// <summary>
		/// Opens the date picker's calendar popup
		/// </summary>
		/// <remarks>
		/// This member was added by the developer!
		/// </remarks>
		/// <param name="simulateRealUser">When true, the test framework simulates how a real user would interact with the line point 
		/// using keyboard and mouse events. Other wise the test framework assumes that the control supports some way 
		/// to set its value directly.</param>
		public void OpenCalendarPopup(bool simulateRealUser)
		{
			XamlControlHelper.OpenDatePickerCalendarPopup(this, simulateRealUser);
		}
					
		/// <summary>
		/// Sets the date picker's text
		/// </summary>
		/// <remarks>
		/// This member was added by the developer!
		/// </remarks>
		/// <param name="simulateRealUser">When true, the test framework simulates how a real user would interact with the line point 
		/// using keyboard and mouse events. Other wise the test framework assumes that the control supports callling SetValue or some way 
		/// to set its value directly.</param>
		/// <param name="text">The new text to set</param>
		/// <param name="keyPressTime">How much delay in milliseconds to leave between each key stroke</param>
		/// <param name="keyHoldTime">How long in milliseconds should the test simulate holding the key before releasing it</param>
		public void SetText(bool simulateRealUser, string text, int keyPressTime, int keyHoldTime)
		{
			XamlControlHelper.SetDatePickerText(this, simulateRealUser, text, keyPressTime, keyHoldTime);
		}
					
		#region Class Definition

		// IMPORTANT: If you modify the class definition here, make sure you also update the GetRealType() metadata.
		
		public DatePicker() : base(){}

		///<summary>
		///The automation member property that represents the corresponding managed
		///member: DisplayDate. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.DateTime</returns>
		public System.DateTime DisplayDate {get{return (System.DateTime)GetProperty(DisplayDateProperty);}set{SetProperty(DisplayDateProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: DisplayDateEnd. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Nullable&lt;System.DateTime&gt;</returns>
		public System.DateTime? DisplayDateEnd {get{return (System.DateTime?)GetProperty(DisplayDateEndProperty);}set{SetProperty(DisplayDateEndProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: DisplayDateStart. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Nullable&lt;System.DateTime&gt;</returns>
		public System.DateTime? DisplayDateStart {get{return (System.DateTime?)GetProperty(DisplayDateStartProperty);}set{SetProperty(DisplayDateStartProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: FirstDayOfWeek. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type DayOfWeek</returns>
		public DayOfWeek FirstDayOfWeek {get{return (DayOfWeek)GetProperty(FirstDayOfWeekProperty);}set{SetProperty(FirstDayOfWeekProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: IsDropDownOpen. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool IsDropDownOpen {get{return (bool)GetProperty(IsDropDownOpenProperty);}set{SetProperty(IsDropDownOpenProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: IsTodayHighlighted. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Boolean</returns>
		public bool IsTodayHighlighted {get{return (bool)GetProperty(IsTodayHighlightedProperty);}set{SetProperty(IsTodayHighlightedProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: SelectedDate. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.Nullable&lt;System.DateTime&gt;</returns>
		public System.DateTime? SelectedDate {get{return (System.DateTime?)GetProperty(SelectedDateProperty);}set{SetProperty(SelectedDateProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: SelectedDateFormat. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type DatePickerFormat</returns>
		public DatePickerFormat SelectedDateFormat {get{return (DatePickerFormat)GetProperty(SelectedDateFormatProperty);}set{SetProperty(SelectedDateFormatProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: SelectionBackground. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type Brush</returns>
		public Brush SelectionBackground {get{return (Brush)GetProperty(SelectionBackgroundProperty);}set{SetProperty(SelectionBackgroundProperty, value);}}
		///<summary>
		///The automation member property that represents the corresponding managed
		///member: Text. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		/// <returns>type System.String</returns>
		public string Text {get{return (string)GetProperty(TextProperty);}set{SetProperty(TextProperty, value);}}
		/// <summary>
		/// Returns the real type on the server that this object 
		/// was generated for.
		/// </summary>
		/// <returns>String representation of the type</returns>
		public override string GetRealType()                
		{
			
			return "System.Windows.Controls.DatePicker, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
		}
		#endregion	

		#region Static fields
		
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: DisplayDate. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty DisplayDateProperty = new AutomationProperty("DisplayDate", typeof(System.DateTime));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: DisplayDateEnd. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty DisplayDateEndProperty = new AutomationProperty("DisplayDateEnd", typeof(System.DateTime?));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: DisplayDateStart. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty DisplayDateStartProperty = new AutomationProperty("DisplayDateStart", typeof(System.DateTime?));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: FirstDayOfWeek. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty FirstDayOfWeekProperty = new AutomationProperty("FirstDayOfWeek", typeof(DayOfWeek));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: IsDropDownOpen. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty IsDropDownOpenProperty = new AutomationProperty("IsDropDownOpen", typeof(bool));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: IsTodayHighlighted. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty IsTodayHighlightedProperty = new AutomationProperty("IsTodayHighlighted", typeof(bool));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: SelectedDate. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty SelectedDateProperty = new AutomationProperty("SelectedDate", typeof(System.DateTime?));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: SelectedDateFormat. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty SelectedDateFormatProperty = new AutomationProperty("SelectedDateFormat", typeof(DatePickerFormat));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: SelectionBackground. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty SelectionBackgroundProperty = new AutomationProperty("SelectionBackground", typeof(Brush));	
		///<summary>
		///The automation AutomationProperty that represents the corresponding managed
		///member: Text. See the Silverlight documentation for 
		///more detailed description.
		///</summary>
		public static AutomationProperty TextProperty = new AutomationProperty("Text", typeof(string));	
		#endregion	
	}
}
