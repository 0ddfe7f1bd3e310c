/*
 * Offers a selected-date check only for date inputs. Initialize names the control "RadDateInput",
 * checks that its input type is DateInput, and then reads SelectedDate through the date-input
 * wrapper. The stored date feeds both the short-date display text and the
 * DateInputSelectedDateVerificationDescriptor that GetTask builds.
 */
using System;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using InputControl = Telerik.WebAii.Controls.Html.RadInput;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// QuickTask for verifying the SelectedDate property for a RadDateInput.
    /// </summary>
    public class DateInputSelectedDateQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Members

        /// <summary>
        /// Date captured by Initialize; it stays DateTime.MinValue when the type check fails.
        /// </summary>
        private DateTime selectedDate;

        #endregion

        #region Protected Members

        protected override string DisplayMessage
        {
            // ToShortDateString follows the current culture, so the same date can display
            // differently on machines with different regional settings.
            get { return string.Format("selected date is '{0}'.", selectedDate.ToShortDateString()); }
        }

        #endregion

        #region Public Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            // Initialize the RadControl.
            base.Initialize(currentElement, "RadDateInput");

            // Validate the input type.
            InputControl input = ControlElement.As<InputControl>();
            // The generic RadInput view is used only to check the type; numeric and text boxes
            // stop here.
            if (input.InputType != Telerik.WebAii.Controls.Html.RadInputControlType.DateInput)
            {
                return false;
            }
            
            // Get the current state.
            selectedDate = ControlElement.As<Telerik.WebAii.Controls.Html.RadDateInput>().SelectedDate;
            // DateTime.MinValue stands for "no date chosen", so a control without a selection
            // returns false.
            return selectedDate != DateTime.MinValue;
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes the date captured during Initialize as the expected value.
            return new DateInputSelectedDateVerificationDescriptor(ControlElement, selectedDate);
        }

        #endregion

    }
}
