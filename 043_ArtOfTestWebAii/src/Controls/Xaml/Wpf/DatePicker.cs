namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.ServiceModel;
    
    using System.Xml.Serialization;
    
    
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common;

    /// <summary>
    ///  Control implementing IDatePicker
    /// </summary>
	public class DatePicker
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IDatePicker
    {
        #region AutomationProperties

        /// <summary>
        /// Each AutomationProperty pairs a property name with the type used to cast the value read
        /// from the running application. The name must match the real control's property exactly,
        /// or reads and writes find nothing.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            DisplayDateProperty = new AutomationProperty(
            "DisplayDate", typeof(System.DateTime));
		/// <summary>
		/// Declared as a nullable DateTime, so the getter cast returns null when the control has no
		/// end date set.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			DisplayDateEndProperty = new AutomationProperty(
			"DisplayDateEnd", typeof(System.Nullable<System.DateTime>));
		/// <summary>
		/// Nullable like DisplayDateEnd; a null start means the getter returns null, not a default
		/// DateTime.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			DisplayDateStartProperty = new AutomationProperty(
			"DisplayDateStart", typeof(System.Nullable<System.DateTime>));
        /// <summary>
        /// Read back as the System.DayOfWeek enum, so the value from the application must map onto
        /// that enum.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            FirstDayOfWeekProperty = new AutomationProperty(
            "FirstDayOfWeek", typeof(System.DayOfWeek));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			IsDropDownOpenProperty = new AutomationProperty(
			"IsDropDownOpen", typeof(System.Boolean));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			IsTodayHighlightedProperty = new AutomationProperty(
			"IsTodayHighlighted", typeof(System.Boolean));
		/// <summary>
		/// Nullable, so an empty selection comes back as null rather than a default date.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SelectedDateProperty = new AutomationProperty(
			"SelectedDate", typeof(System.Nullable<System.DateTime>));
		/// <summary>
		/// Typed with the wrapper-side DatePickerFormat enum, not the toolkit's own type.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SelectedDateFormatProperty = new AutomationProperty(
			"SelectedDateFormat", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.DatePickerFormat));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			TextProperty = new AutomationProperty(
			"Text", typeof(System.String));
        #endregion // AutomationProperties


		#region Internal Parts

		/// <summary>
		/// Returns internal part for TogglePopupButton
		/// </summary>
		public virtual ArtOfTest.WebAii.Controls.Xaml.IButton TogglePopupButton
        {
			get
			{
				// Looks the template part up by the name "PART_Button" on each access and casts it
				// to the Button wrapper. If the control template renames the part, the lookup
				// depends on what FindElementByName returns for a missing name.
				return XamlControlHelper.FindElementByName(this, "PART_Button").CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.Button>();
			}
        }
		/// <summary>
		/// Returns internal part for PickerTextBox
		/// </summary>
		public virtual ArtOfTest.WebAii.Controls.Xaml.IDatePickerTextBox PickerTextBox
        {
			get
			{
				// Same per-access lookup, by the template part name "PART_TextBox", cast to the
				// DatePickerTextBox wrapper.
				return XamlControlHelper.FindElementByName(this, "PART_TextBox").CastAs<ArtOfTest.WebAii.Controls.Xaml.Wpf.DatePickerTextBox>();
			}
        }

		#endregion // Internal Parts


		#region Methods
        /// <summary>
        /// Opens the calendar showing dates. If simulate real user, this method will click
        /// on the toggle button of the combo box to open the calendar, which will translate into a
        /// a mouse down to open and a mouse up event. If simulate real user is off, then programatic
        /// invokation of the combo box popup will be performed.
        /// </summary>
        /// <param name="simulateRealUser">Whether to simulate real user actions.</param>
        public void OpenCalendarPopup(bool simulateRealUser)
        {
            // Opening the popup is handed to XamlControlHelper; whether it clicks or sets state
            // depends on simulateRealUser.
            XamlControlHelper.OpenDatePickerCalendarPopup(this, simulateRealUser);
        }
		/// <summary>
		/// Sets the date text similar to a user typing in directly.
		/// </summary>
		/// <param name="simulateRealUser">When true, keyboard will be used to enter the date text. When false, the DatePicker.Text property will be set directly</param>
		/// <param name="text">The date text to set.</param>
		/// <param name="keyPressTime">If using realUser simulation, the time to hold a key</param>
		/// <param name="keyHoldTime">If using realUser simulation, time between each key hold.</param>
		public void SetText(bool simulateRealUser, System.String text, System.Int32 keyPressTime, System.Int32 keyHoldTime)
		{
			// The XML doc names keyPressTime and keyHoldTime the other way round from the
			// parameter order; both are passed on to the helper in declared order.
			XamlControlHelper.SetDatePickerText(this, simulateRealUser, text, keyPressTime, keyHoldTime);
		}

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DatePicker() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets or sets the DisplayDate.
		/// </summary>
		public System.DateTime DisplayDate
		{
			get
			{
				// The unboxing cast expects a DateTime; a null value from the application would
				// throw here, unlike the nullable date properties.
				return (System.DateTime)GetProperty(DatePicker.DisplayDateProperty);
			}
			set
			{
				SetProperty(DatePicker.DisplayDateProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the DisplayDateEnd.
		/// </summary>
		public System.Nullable<System.DateTime> DisplayDateEnd
		{
			get
			{
				return (System.Nullable<System.DateTime>)GetProperty(DatePicker.DisplayDateEndProperty);
			}
			set
			{
				SetProperty(DatePicker.DisplayDateEndProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the DisplayDateStart.
		/// </summary>
		public System.Nullable<System.DateTime> DisplayDateStart
		{
			get
			{
				return (System.Nullable<System.DateTime>)GetProperty(DatePicker.DisplayDateStartProperty);
			}
			set
			{
				SetProperty(DatePicker.DisplayDateStartProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the FirstDayOfWeek.
		/// </summary>
		public System.DayOfWeek FirstDayOfWeek
		{
			get
			{
				return (System.DayOfWeek)GetProperty(DatePicker.FirstDayOfWeekProperty);
			}
			set
			{
				SetProperty(DatePicker.FirstDayOfWeekProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the IsDropDownOpen.
		/// </summary>
		public System.Boolean IsDropDownOpen
		{
			get
			{
				// The cast to bool throws if the property value comes back null.
				return (System.Boolean)GetProperty(DatePicker.IsDropDownOpenProperty);
			}
			set
			{
				SetProperty(DatePicker.IsDropDownOpenProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the IsTodayHighlighted.
		/// </summary>
		public System.Boolean IsTodayHighlighted
		{
			get
			{
				return (System.Boolean)GetProperty(DatePicker.IsTodayHighlightedProperty);
			}
			set
			{
				SetProperty(DatePicker.IsTodayHighlightedProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SelectedDate.
		/// </summary>
		public System.Nullable<System.DateTime> SelectedDate
		{
			get
			{
				return (System.Nullable<System.DateTime>)GetProperty(DatePicker.SelectedDateProperty);
			}
			set
			{
				SetProperty(DatePicker.SelectedDateProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SelectedDateFormat.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.DatePickerFormat SelectedDateFormat
		{
			get
			{
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.DatePickerFormat)GetProperty(DatePicker.SelectedDateFormatProperty);
			}
			set
			{
				SetProperty(DatePicker.SelectedDateFormatProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the Text.
		/// </summary>
		public System.String Text
		{
			get
			{
				return (System.String)GetProperty(DatePicker.TextProperty);
			}
			set
			{
				SetProperty(DatePicker.TextProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // This assembly-qualified name has to match the type loaded in the application under
            // test, including version and public key token, or the wrapper will not map to the
            // live control.
            return "Microsoft.Windows.Controls.DatePicker, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
