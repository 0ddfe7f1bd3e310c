/*
 * Checks whether a date-time picker is or is not in a boolean state, read live from the control by
 * property name. The parameterless constructor fixes only the tag and control type, while the
 * other also binds element, expected value, property name and description.
 * DateTimePickerIsReadOnlyQuickTask builds it with IsReadOnly, and GetQuickTasks lists the tasks
 * tied to it.
 */
using System;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    [Serializable]
    [DataContract(Name = "RadDateTimePickerIsOrIsNotVerification")]
    public class DateTimePickerIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public DateTimePickerIsOrIsNotVerification()
            : base("raddatetimepicker", typeof(IRadDateTimePicker))
        {
        }

        public DateTimePickerIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddatetimepicker", element, value, typeof(IRadDateTimePicker), propertyName, propertyDescription)
        {
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Called with the stored property name. IsReadOnly and IsTooltipEnabled are recognised,
        /// and each is read from the control when the check runs.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            IRadDateTimePicker radDateTimePicker = ControlElement.CastAs<IRadDateTimePicker>();

            switch (name)
            {
                case "IsReadOnly":
                    return radDateTimePicker.IsReadOnly;

                case "IsTooltipEnabled":
                    return radDateTimePicker.IsTooltipEnabled;
            }

            // Any other name throws, so a new boolean property needs a case here as well as a
            // quick task.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion Overrides

        #region IQuickTasks Implementation

        /// <summary>
        /// The property names these tasks pass in must match the cases in GetValueByProperty.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new DateTimePickerIsReadOnlyQuickTask(),
                new DateTimePickerIsTooltipEnabledQuickTask()
            };
        }

        #endregion IQuickTasks Implementation
    }
}
