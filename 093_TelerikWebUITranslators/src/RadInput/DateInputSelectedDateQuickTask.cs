/*
 * Offers a check of a date input's selected date, built from the value shown when the quick task
 * is initialized. Initialize declines inputs that are not date inputs, and declines a selected
 * date equal to DateTime.MinValue, so the task is offered only when a date is set. GetTask then
 * passes that date to the verification descriptor.
 */
using System;
using System.Xml.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadInput
{
    #region DateInputSelectedDateQuickTask
    /// <summary>
    /// A Quick Task to create a <see cref="DateInputSelectedDateVerificationDescriptor"/>
    /// </summary>
    public class DateInputSelectedDateQuickTask : RadControlQuickTask
    {
        private DateTime selectedDate;

        protected override String DisplayMessage
        {
            // ToShortDateString formats the date by the current culture, so the message differs
            // between locales.
            get { return String.Format("selected date is '{0}'.", selectedDate.ToShortDateString()); }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadDateInput");

            RadInputHtmlControl control = currentElement.As<RadInputHtmlControl>();

            if (control.InputType != RadInputControlType.DateInput)
                return false;

            // Read through the date-specific control only after the input type check has passed.
            selectedDate = currentElement.As<RadDateInputHtmlControl>().SelectedDate;

            return selectedDate != DateTime.MinValue;
        }

        public override AutomationDescriptor GetTask()
        {
            return new DateInputSelectedDateVerificationDescriptor(ControlElement, this.selectedDate);
        }
    }
    #endregion


}
