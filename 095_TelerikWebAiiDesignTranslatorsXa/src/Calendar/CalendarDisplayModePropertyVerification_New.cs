/*
 * Verifies a calendar's DisplayMode against an expected CalendarDisplayMode, and offers
 * DisplayModeQuickTask to create such a check from a calendar's current mode. The expected value
 * is held in the base class's ExpectedValue and exposed with its type through Value.
 * GetValueByProperty reads the live mode by name. Verify takes the actual value from the data
 * store under PropertyName, compares it with Value using object.Equals, and builds a message
 * listing both values.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using WebVerification = Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyVerificationDescriptor;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    #region CalendarDisplayModePropertyVerification

    [Serializable]
    [DataContract(Name = "RadCalendarDisplayModePropertyVerification ")]
    public class CalendarDisplayModePropertyVerification : WebVerification, IQuickTasks
    {
        #region Constructors

        public CalendarDisplayModePropertyVerification() : base("radcalendar", typeof(IRadCalendar))
        { }

        /// <summary>
        /// Unlike the string verifications, this passes the base an object equality comparer and
        /// its Equal comparison, because the value is an enum rather than text.
        /// </summary>
        public CalendarDisplayModePropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription) 
            : base("radcalendar", element, value, typeof(IRadCalendar), propertyName, propertyDescription, ObjectEqualityComparer.Instance, ObjectEqualityComparer.Equal)
        { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the display mode value to verify against.
        /// </summary>
        [Description("Represents the expected CalendarDisplayMode value.")]
        [Category("Verification")]
        [DataMember(Name = "Value")]
        [DataDriven]
        public CalendarDisplayMode Value
        {
            get
            {
                // ExpectedValue must hold a boxed CalendarDisplayMode; if it is null or of an
                // unrelated type, this unboxing cast throws.
                return (CalendarDisplayMode)this.ExpectedValue;
            }

            set
            {
                this.ExpectedValue = value;
                // Raises the change notice under the name "Value", which is also the DataMember
                // name used for serialization.
                this.OnPropertyChanged("Value");
            }
        }

        #endregion Properties

        #region Methods

        protected override object GetValueByProperty(string name)
        {
            var control = this.ControlElement.CastAs<IRadCalendar>();
            switch (name)
            {
                // "DisplayMode" is the only readable name, and DisplayModeQuickTask passes exactly
                // this name.
                case "DisplayMode":
                    return control.DisplayMode;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var value = this.Value;
            // The actual value comes from the data store under PropertyName, not from the control
            // directly.
            var data = dataStore.GetValue<CalendarDisplayMode>(this.PropertyName);
            string errorMessage = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", value, data);
            // Both sides are boxed enum values, so object.Equals passes only when the members
            // match; otherwise the message shows the expected member and the actual member.
            return new VerificationResult(object.Equals(data, value), errorMessage);
        }

        public IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = new IQuickTask[1];
            // The single quick task creates this verification type with property name
            // "DisplayMode".
            tasks[0] = new DisplayModeQuickTask();
            return tasks;
        }

        #endregion Methods
    }
    #endregion

}
