/*
 * Verifies the selected dates of a RadCalendar against an expected list. The expected dates live
 * in a SelectedDateCollection that is filled by the constructor or by deserialization. Verify
 * reads the live dates through RadCalendarHtmlControl.SelectedDates, turns both lists into strings
 * with GetDateString and compares them, throwing a VerificationException when the Is or IsNot rule
 * is broken. Description and ToCode use the same expected collection, and SelectedDatesQuickTask
 * is the quick task offered for it.
 */
namespace Telerik.Web.UI.Translators.RadCalendar
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using System.Collections;

    /// <summary>
    /// Represents a verification descriptor for RadCalendar selected dates.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SelectedDatesVerificationDescriptor")]    
    public class SelectedDatesVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected dates; both constructors and OnDeserializing assign it, so it is set on every
        /// path that builds the object.
        /// </summary>
        private SelectedDateCollection selectedDates;

        /// <summary>
        /// Initializes a new Instance of the SelectedDatesVerificationDescriptor class.
        /// </summary>        
        /// <param name="radCalendar">The Element reference.</param>
        /// <param name="selectedDates">List of selected dates.</param>
        public SelectedDatesVerificationDescriptor(Element radCalendar, IList<DateTime> selectedDates)
            : base(radCalendar)
        {
            this.selectedDates = new SelectedDateCollection(selectedDates);
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadCalendarHtmlControl));
        }

        /// <summary>
        /// Initializes a new Instance of the SelectedDatesVerificationDescriptor class.
        /// </summary>
        public SelectedDatesVerificationDescriptor()
        {
            this.selectedDates = new SelectedDateCollection();
        }

        /// <summary>
        /// Gets the Calendar selected dates.
        /// </summary>        
        [DataDriven]
        [Description("The Calendar selected dates.")]
        [Category("Behavior")]
        [DataMember(Name = "SelectedDates")]
        public SelectedDateCollection SelectedDates
        {
            get
            {
                return this.selectedDates;
            }
        }

        /// <summary>
        /// See base.
        /// </summary>
        protected override string Description
        {
            get
            {
                // A count of 0 or 1 gives " is" and a larger count gives "s are"; for example, two
                // dates with IsNot read "selected dates are not '...'".
                string plural = this.selectedDates.Count > 1 ? "s are" : " is";
                return string.Format("selected date{0}{1} '{2}'", plural, this.IsOrIsNot == SimpleBooleanLogic.Is ? string.Empty : " not", GetDateString(this.selectedDates));
            }
        }

        /// <summary>
        /// Gets the quick tasks collection.
        /// </summary>
        /// <returns>Quick tasks collection.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SelectedDatesQuickTask() };
        }

        /// <summary>
        /// Performs the verification on the target browser.
        /// </summary>
        /// <param name="targetBrowser">Target testing browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            var calendar = this.ControlElement.As<RadCalendarHtmlControl>();
            var selectedDates = calendar.SelectedDates;

            var expected = GetDateString(this.SelectedDates);
            // The comparison works on these strings, so it depends on order and on the current
            // culture's short date format: the same dates in a different order do not match.
            var actual = GetDateString(selectedDates);

            // With Is the check fails when the strings differ; with IsNot it fails when they are
            // equal.
            bool doFire = this.IsOrIsNot == SimpleBooleanLogic.Is ? expected != actual : expected == actual;

            if (doFire)
            {
                string message = "RadCalendarSelected dates verification failed";
                string expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is ? expected : actual;

                throw new VerificationException(targetBrowser, this, message, expectedValue, actual);
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            string message = "RadCalendarSelected dates verification failed";
            // Uses the same failure message as Verify and names the SelectedDates property of
            // RadCalendarHtmlControl, passing the expected collection and whether the rule is Is.
            this.ToCode(message, typeof(RadCalendarHtmlControl), "SelectedDates", this.SelectedDates, this.IsOrIsNot == SimpleBooleanLogic.Is);
        }

        /// <summary>
        /// Appends each date's short date text followed by "; ", so two dates give "d1; d2; " and
        /// an empty list gives an empty string.
        /// </summary>
        private static string GetDateString(IList<DateTime> datesToConvert)
        {
            var dateString = string.Empty;

            for(int i = 0, count = datesToConvert.Count; i < count; i++)
            {
                dateString += datesToConvert[i].ToShortDateString() + "; ";
            }

            return dateString;
        }
        
        
        
        //-------------DESERIALIZATION FIX-------------------
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            // Constructors do not run during deserialization, so the collection is created here
            // before the members are read in; otherwise selectedDates would be null.
            this.selectedDates = new SelectedDateCollection();
        }
    }
}
