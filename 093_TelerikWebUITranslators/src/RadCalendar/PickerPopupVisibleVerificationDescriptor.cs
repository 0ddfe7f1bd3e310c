using System;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using System.ComponentModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Exceptions;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Verification descriptor for checking whether the calendar popup instance is visible.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PickerPopupVisibleVerificationDescriptor")]
    public class PickerPopupVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Public Constructors
        public PickerPopupVisibleVerificationDescriptor(Element radPicker, bool value) : base("RadPicker", radPicker)
        {
            // Maps the bool onto IsOrIsNot: true expects the popup to be visible, false expects it
            // to be hidden.
            this.IsOrIsNot = value?SimpleBooleanLogic.Is:SimpleBooleanLogic.IsNot;
            // Registers the picker type, so generated code wraps the element as
            // RadPickerHtmlControl.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPickerHtmlControl));
        }

        /// <summary>
        /// This default constructor will allow the translator to create instances declaratively.
        /// ************** DO NOT DELETE *****************
        /// </summary>
        public PickerPopupVisibleVerificationDescriptor()
        {
        }
        #endregion

        #region Public Properties        
        /// <summary>
        /// Gets a description of this instance.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("popup {0} visible", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }
        #endregion

        #region Public Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PickerPopupVisibleQuickTask() };
        }

        /// <summary>
        /// Verifies whether the calendar popup of the RadPicker instance is visible.
        /// </summary>
        /// <param name="targetBrowser">Browser instance to perform verification on.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadPickerHtmlControl calendar = ControlElement.As<RadPickerHtmlControl>();

            // Retrieve visibility for RadCalendar locator element
            bool actual_visibility = calendar.IsCalendarPopupVisible;
            bool expected_visibility = IsOrIsNot == SimpleBooleanLogic.Is;
            // If not the expected, then fail.
            if (expected_visibility != actual_visibility)
            {
                // Throw the appropriate error.
                string message = "RadPicker: popup visibility verification failed";
                throw new VerificationException(targetBrowser, this, message, expected_visibility.ToString(), actual_visibility.ToString());
            }
        }

        /// <summary>
        /// Generate code for the current instance.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string message = "RadPicker: popup visibility verification failed";
            // Generated code checks the CalendarPopupVisible property against the same expected
            // value.
            ToCode(message, typeof(RadPickerHtmlControl), "CalendarPopupVisible", IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
