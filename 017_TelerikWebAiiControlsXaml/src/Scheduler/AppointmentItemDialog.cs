/*
 * Reads and fills the appointment edit window. Subject comes from the window's own Text, the
 * all-day flag and description from named controls, and the start and end date pickers and time
 * combo boxes are searched for inside the containers named StartDateTime and EndDateTime. Every
 * getter searches again when read. The typing and checking methods act on the same private
 * lookups, so they depend on the same part names.
 */
namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
	using ArtOfTest.WebAii.Silverlight.UI;
	using ArtOfTest.WebAii.Silverlight;

	public class AppointmentItemDialog : RadWindow
	{ 
        #region Properties
        public string Subject
		{
			// This is the window's Text property, not the contents of SubjectTextBox, which
			// TypeSubject writes to.
			get { return this.Text; }
		}

		public bool IsAllDayEvent
		{
			// IsChecked is read through .Value, so an unset (null) check state throws
			// InvalidOperationException here instead of returning false.
			get { return this.AllDayCheckBox.IsChecked.Value; }   
		}

		public RadDatePicker StartDatePicker
		{
			get 
            {
				FrameworkElement dateTime = this.StartDateTimePicker;
				// When the named container lookup yields null, the getter returns null instead of
				// searching further; the other three picker getters work the same way.
				return dateTime != null ? dateTime.Find.ByType<RadDatePicker>() : null;
			}  
		}

		public RadComboBox StartTimeComboBox
		{
			get
            {
                FrameworkElement dateTime = this.StartDateTimePicker;
				return dateTime != null ? dateTime.Find.ByType<RadComboBox>() : null;
			}
		}

		public RadDatePicker EndDatePicker
		{
			get
            {
                FrameworkElement dateTime = this.EndDateTimePicker;
                return dateTime != null ? dateTime.Find.ByType<RadDatePicker>() : null;
			}  
		}

		public RadComboBox EndTimeComboBox
		{
			get
            {
                FrameworkElement dateTime = this.EndDateTimePicker;
                return dateTime != null ? dateTime.Find.ByType<RadComboBox>() : null;
			}
		}

		public string Description
		{
			get { return this.DescriptionTextBox.Text; }
		}

        private TextBox SubjectTextBox
        {
            // The box is found by type alone, so it is the first TextBox in the window's search
            // order, not one found by name.
            get { return this.Find.ByType<TextBox>(); }
        }

        private FrameworkElement StartDateTimePicker
        {
            get { return this.Find.ByName("StartDateTime"); }
        }

        private FrameworkElement EndDateTimePicker
        {
            get { return this.Find.ByName("EndDateTime"); }
        }

        private CheckBox AllDayCheckBox
        {
            get { return this.Find.ByName<CheckBox>("allDayEventCheckbox"); }
        }

        private TextBox DescriptionTextBox
        {
            get { return this.Find.ByName<TextBox>("Body"); }
        }
        #endregion

        #region Methods
        public void TypeSubject(string subject)
		{
			this.SubjectTextBox.User.TypeText(subject, 10);
		}

		public void AllDayEventCheck()
		{
			// A single click toggles the box, so calling this on an already checked box clears it.
			this.AllDayCheckBox.User.Click();        
		}

		public void TypeDescription(string description)
		{
			this.DescriptionTextBox.User.TypeText(description, 10);     
		}
        #endregion
    }
}
