/*
 * Defines a verification that a RadDateInput's selected date is, or is not, an expected DateTime;
 * IsOrIsNot from the base class chooses the direction. Verify reads SelectedDate from the live
 * control and throws a VerificationException in two cases: Is with different values, or IsNot with
 * equal values. The messages and the description show dates through ToShortDateString, so their
 * text follows the current culture. ToCode emits the same check, and GetQuickTasks links the
 * descriptor to DateInputSelectedDateQuickTask.
 */
namespace Telerik.Web.UI.Translators.RadInput {
    using System;
	using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Exceptions;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.TestAttributes;
    
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DateInputSelectedDateVerificationDescriptor")]
    public class DateInputSelectedDateVerificationDescriptor : IsOrIsNotVerificationDescriptor {
        
        public DateInputSelectedDateVerificationDescriptor(Element input, System.DateTime date) : 
                base("RadDateInput", input) {
            // Stores the expected date and maps ControlName to RadDateInputHtmlControl so Verify
            // can wrap the element as that type.
            this.selectedDate = date;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadDateInputHtmlControl));
        }

        /// <summary>
        /// Leaves selectedDate at default(DateTime), which is DateTime.MinValue, until the property
        /// is set.
        /// </summary>
        public DateInputSelectedDateVerificationDescriptor() {
        }
        
        private System.DateTime selectedDate;

        /// <summary>
        /// The DateInput selected date.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="SelectedDate")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDrivenAttribute()]
        [System.ComponentModel.DescriptionAttribute("The DateInput selected date.")]
        [System.ComponentModel.CategoryAttribute("Behavior")]
        public System.DateTime SelectedDate {
            get {
                return this.selectedDate;
            }
            set {
                this.selectedDate = value;
                this.OnPropertyChanged("SelectedDate");
            }
        }
        
        protected override string Description {
            get {
                // Only the date part appears here, shown in the short date format of the current
                // culture.
                return string.Format("selected date {0} \'{1}\'.", (Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot) ? "is" : "is not", this.SelectedDate.ToShortDateString());
            }
        }
        
        public override IQuickTask[] GetQuickTasks() {
            return new IQuickTask[] {
                    new DateInputSelectedDateQuickTask()};
        }
        
        public override void Verify(Browser targetBrowser) {
            RadDateInputHtmlControl targetControl = this.ControlElement.As<RadDateInputHtmlControl>();
            // This comparison uses full DateTime equality, which includes the time of day. The
            // failure text below shows only the date part.
            System.DateTime remoteValue = targetControl.SelectedDate;
            if (((Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot) 
                        && (this.SelectedDate != remoteValue))) {
                string message = "RadDateInputselected date verification failed";
                // Inside this branch the mode is always Is, so expected is the bare short date.
                string expected = ((Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot) ? this.SelectedDate.ToShortDateString() : "not " + this.SelectedDate.ToShortDateString());
                throw new VerificationException(targetBrowser, this, message, expected, remoteValue.ToShortDateString());
            }
            // In IsNot mode an equal value is the failure.
            if (((Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is != this.IsOrIsNot) 
                        && (this.SelectedDate == remoteValue))) {
                string message = "RadDateInputselected date verification failed";
                // Inside this branch the mode is never Is, so expected gets the "not " prefix
                // before the short date.
                string expected = ((Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot) ? this.SelectedDate.ToShortDateString() : "not " + this.SelectedDate.ToShortDateString());
                throw new VerificationException(targetBrowser, this, message, expected, remoteValue.ToShortDateString());
            }
        }
        
        public override void ToCode() {
            base.ToCode();
            string message = "RadDateInputselected date verification failed";
            // Passes the whole DateTime together with true for Is or false for IsNot, so the
            // generated check mirrors Verify.
            this.ToCode(message, typeof(RadDateInputHtmlControl), "SelectedDate", this.SelectedDate, ((this.IsOrIsNot == Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is)));
        }
    }
}
