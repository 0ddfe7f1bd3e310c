using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    /// <summary>
    /// Calendar state verification descriptor.
    /// This descriptor will verify an calendar time has/has not today background.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CalendarButtonHasTodayBackgroundVerification")]
    public class ButtonHasTodayBackgroundVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Text captured from the live button when the step was created; it is only shown in the
        /// sentence and is never used to read the button again.
        /// </summary>
        private string buttonText;

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public ButtonHasTodayBackgroundVerification()
            : base("calendarbutton",typeof(ICalendarButton))
        {
        }


        /// <summary>
        /// Constructor for verification.
        /// </summary>
        /// <param name="element">The calendar button element.</param>
        /// <param name="value">The value to verify with.</param>
        /// <param name="propertyName">The CalendarButton property that holds the value.</param>
        /// <param name="text">The current button text.</param>
        public ButtonHasTodayBackgroundVerification(FrameworkElement element, object value, string propertyName, string text)
            : base("calendarbutton",element, value, typeof (ICalendarButton), propertyName)
        {
            // The text is stored as given, so a null text shows as empty quotes in the
            // description.
            this.buttonText = text;
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the button text.
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        public string ButtonText
        {
            get
            {
                return buttonText;
            }
            set
            {
                buttonText = value;
            }
        }

        #endregion

        #region Protected Properties
        /// <summary>
        /// Gets the description passed in to the verification sentence.
        /// </summary>
        protected override string Description
        {
            get
            {
                // A wait step gets a neutral phrase, because the expected state is decided by the
                // wait, not by the wording.
                if (base.StepType == AutomationDescriptorType.Wait)
                {
                    return string.Format("'{0}' today background state", ButtonText);
                }
                else
                {
                    // Is maps to "has" and every other value maps to "has no", for example "'15'
                    // has no today background."
                    string has = IsOrIsNot == IsOrIsNot.Is ? "has" : "has no";
                    return string.Format("'{0}' {1} today background.", ButtonText, has);
                    
                }
            }
        }
        #endregion

        #region Overrides from base
        /// <summary>
        /// Gets the value of the specified property.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            // The cast runs on every read, so the value always reflects the live button state at
            // execution time.
            ICalendarButton CalendarButtonElement = ControlElement.CastAs<ICalendarButton>();

            switch (name)
            {
                case "HasTodayBackground":
                    // HasTodayBackground is the only property this descriptor can read; the quick
                    // task always passes this name.
                    return CalendarButtonElement.HasTodayBackground;
                default:
                    // Any other property name means the descriptor was built or deserialized with
                    // a name it cannot read, so it fails loudly instead of returning a default.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: ["
                        + name + "].");
            }
        }

       
        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Gets the quick tasks of this instance.
        /// </summary>
        /// <returns>Quick tasks array.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // A new quick task is built on each call, so no state is shared between calls.
            return new IQuickTask[] { new ButtonHasTodayBackgroundQuickTask() };
        }
        #endregion
    }
}
