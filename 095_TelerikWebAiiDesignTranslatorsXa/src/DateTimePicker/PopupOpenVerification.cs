/*
 * Checks that a date-time picker's calendar popup is or is not open. The binding constructor fixes
 * the description words calendar popup and open for the sentence and takes the property name from
 * the caller; PopupOpenQuickTask passes IsDropDownOpen. GetValueByProperty then reads that flag
 * live from the control.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using System;
using System.Runtime.Serialization;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    [Serializable]
    [DataContract(Name = "RadDateTimePickerPopupOpenVerification")]
    public class PopupOpenVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors

        public PopupOpenVerification()
            : base("raddatetimepicker", typeof(IRadDateTimePicker))
        {
        }

        public PopupOpenVerification(FrameworkElement element, object value, string propertyName)
            : base("raddatetimepicker", element, value, typeof(IRadDateTimePicker), propertyName, "calendar popup", "open")
        {
        }

        #endregion Constructors

        #region IQuickTasks Implementation

        public IQuickTask[] GetQuickTasks()
        {
            // PopupOpenQuickTask is the only task listed, and it passes the one property name
            // handled below.
            return new IQuickTask[] { new PopupOpenQuickTask() };
        }

        #endregion IQuickTasks Implementation

        #region Overrides

        protected override object GetValueByProperty(string name)
        {
            IRadDateTimePicker radDateTimePicker = ControlElement.CastAs<IRadDateTimePicker>();

            // IsDropDownOpen is the only recognised name; any other name throws below.
            switch (name)
            {
                case "IsDropDownOpen":
                    return radDateTimePicker.IsDropDownOpen;
            }

            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion Overrides
    }
}
