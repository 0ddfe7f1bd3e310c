/*
 * Wraps the scheduler's appointment edit window, a RadWindow, for UI automation. Read-only
 * properties report what the dialog's fields hold, and the Type and Check methods drive those
 * fields as a user would. Each property runs a fresh search under the window on every access, by
 * element name or type, so nothing is cached between calls. The start and end pickers are found by
 * container name first, and the date picker or combo box is then searched inside that container.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Find an RadScheduler.AppointmentItemDialog telerik control.
    /// </summary>
    public class AppointmentItemDialog : RadWindow
    {
        #region Public Properties

        public string Subject
        {
            // Subject is read from the window's own Text, not from the subject text box that
            // TypeSubject writes to.
            get { return this.Text; }
        }

        public bool IsAllDayEvent
        {
            // IsChecked is nullable, so .Value throws InvalidOperationException if the checkbox
            // reports no value.
            get { return AllDayCheckBox.IsChecked.Value; }
        }

        public RadDatePicker StartDatePicker
        {
            get
            {
                // If the "StartDateTime" container is missing, this returns null instead of
                // searching; the other three picker properties follow the same pattern.
                var presenter = StartDateTimePicker;
                return presenter == null ? null : presenter.Find.ByType<RadDatePicker>();
            }
        }

        public RadComboBox StartTimeComboBox
        {
            get
            {
                var presenter = StartDateTimePicker;
                return presenter == null ? null : presenter.Find.ByType<RadComboBox>();
            }
        }

        public RadDatePicker EndDatePicker
        {
            get
            {
                var presenter = EndDateTimePicker;
                return presenter == null ? null : presenter.Find.ByType<RadDatePicker>();
            }
        }

        public RadComboBox EndTimeComboBox
        {
            get
            {
                var presenter = EndDateTimePicker;
                return presenter == null ? null : presenter.Find.ByType<RadComboBox>();
            }
        }

        public string Description
        {
            get { return DescriptionTextBox.Text; }
        }

        #endregion

        #region Private Properties

        private TextBox SubjectTextBox
        {
            // Returns the first TextBox of any name found under the dialog, so it depends on the
            // subject box coming before "Body" in search order.
            get { return Find.ByType<TextBox>(); }
        }

        private FrameworkElement StartDateTimePicker
        {
            get { return Find.ByName("StartDateTime"); }
        }

        private FrameworkElement EndDateTimePicker
        {
            get { return Find.ByName("EndDateTime"); }
        }

        private CheckBox AllDayCheckBox
        {
            get { return Find.ByName<CheckBox>("allDayEventCheckbox"); }
        }

        private TextBox DescriptionTextBox
        {
            get { return Find.ByName<TextBox>("Body"); }
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// Type the subject of the Appointment
        /// </summary>
        public void TypeSubject(string subject)
        {
            SubjectTextBox.User.TypeText(subject, 10);
        }
        /// <summary>
        /// Marks the AllDay property.
        /// </summary>
        public void AllDayEventCheck()
        {
            // A click toggles the checkbox, so calling this on a box that is already checked
            // unchecks it.
            AllDayCheckBox.User.Click();
        }
        /// <summary>
        /// Type the description of the Appointment
        /// </summary>
        public void TypeDescription(string description)
        {
            DescriptionTextBox.User.TypeText(description, 10);
        }
        #endregion

        public AppointmentItemDialog()
        {
        }
    }
}
