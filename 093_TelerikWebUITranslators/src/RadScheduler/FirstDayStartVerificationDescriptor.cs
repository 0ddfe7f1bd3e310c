namespace Telerik.Web.UI.Translators.RadScheduler
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    /// <summary>
    /// Represents a verification descriptor for the scheduler FirstDayStart.
    /// </summary>
    [Serializable]
    [DataContract(Name = "FirstDayStartVerificationDescriptor")]
    public class FirstDayStartVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private DateTime day;
        #region Constructors
        /// <summary>
        /// Initializes a new Instance of the FirstDayStartVerificationDescriptor class.
        /// </summary>        
        /// <param name="scheduler">The Element reference.</param>
        /// <param name="dayOfWeek"></param>
        public FirstDayStartVerificationDescriptor(Element scheduler, DateTime dayOfWeek)
            : base(scheduler)
        {
            this.day = dayOfWeek;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSchedulerHtmlControl));
        }

        /// <summary>
        /// Initializes a new Instance of the FirstDayStartVerificationDescriptor class.
        /// </summary>
        public FirstDayStartVerificationDescriptor()
            :base()
        {
        }
        #endregion

        /// <summary>
        /// Gets or sets the FirstDayStart to verify
        /// </summary>
        [Description("Gets or sets the FirstDayStart to verify")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember]
        public DateTime FirstDayStart
        {
            get { return this.day; }
            set 
            { 
                this.day = value;
                this.OnPropertyChanged("FirstDayStart");
            }
        }

        /// <summary>
        /// See base.
        /// </summary>
        protected override string Description
        {
            get
            {
                // The date is shown with the default DateTime format, time included.
                return string.Format("first day start {0} '{1}'", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.day);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new[] {new FirstDayStartQuickTask()};
        }

        /// <summary>
        /// Performs the verification on the given element.
        /// </summary>
        /// <param name="targetBrowser">Target testing browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            var scheduler = this.ControlElement.As<RadSchedulerHtmlControl>();

            var actualValue = scheduler.FirstDayStart;
            // Exact DateTime equality, so the time part must match as well as the date.
            var doFire = this.IsOrIsNot == SimpleBooleanLogic.Is ? actualValue != this.FirstDayStart : actualValue == this.FirstDayStart;
            
            if (doFire)
            {
                // Under "Is not" the forbidden value is reported with a "not " prefix. The actual
                // value is reported as a short date only.
                var expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is ? this.FirstDayStart.ToString() : "not " + this.FirstDayStart;

                throw new VerificationException(targetBrowser, this, string.Format("Scheduler first day start verification failed"), expectedValue, actualValue.ToShortDateString());
            }
        }

        /// <summary>
        /// Converts the verification descriptor to code lines.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string message = "Scheduler first day start verification failed";
            this.ToCode(message, typeof(RadSchedulerHtmlControl), "FirstDayStart", this.FirstDayStart, this.IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
