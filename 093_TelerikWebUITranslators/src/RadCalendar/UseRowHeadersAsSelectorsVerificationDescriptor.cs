using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Verifies the RadCalendar UseRowHeadersAsSelectors property
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    [Serializable]
    [DataContract(Name = "UseRowHeadersAsSelectorsVerificationDescriptor")]
    public class UseRowHeadersAsSelectorsVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        
        /// <summary>
        /// The value becomes Is or IsNot; no separate field holds the expected state.
        /// </summary>
        public UseRowHeadersAsSelectorsVerificationDescriptor(Element radCalendar, bool value)
            : base(radCalendar)
        {
            // true means the calendar is expected to use row headers as selectors.
            IsOrIsNot = (value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);

            // Important to include this or you will get unkown custom class type errors
            // at runtime from the RadControlException class
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendarHtmlControl));
        }

        /// <summary>
        /// Default constructor used for serialization. Please do not remove.
        /// </summary>
        public UseRowHeadersAsSelectorsVerificationDescriptor() { }

        /// <summary>
        /// Description of the verification. Describes what the
        /// verification will verify.
        /// <remarks>
        /// This is used for the automatically generated "Overridden Semantic Description"
        /// property and other informational purposes.
        /// </remarks>
        /// </summary>
        protected override string Description
        {
            get
            {
                // Example: Is gives "RadCalendar UseRowHeadersAsSelectors property is enabled.".
                return string.Format("RadCalendar UseRowHeadersAsSelectors property {0} enabled.", (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"));
            }
        }

        /// <summary>
        /// This method tells the QuickTasks functionality on this element on
        /// what tasks this element supports.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // NOTE: IsSupported(..) to determine whether to show the quick task when dealing with
            // multiple controls of different types. This is needed because a given translator's ToCode(..) method
            // can get invoked on many ActiveElements over time. Sometimes we show quick tasks for all
            // ActiveElements, sometimes only the first one.
            return new IQuickTask[] { new UseRowHeadersAsSelectorsQuickTask()};
        }

        /// <summary>
        /// Compare the current ActiveBrowser RadCalendar Value to this
        /// RadCalendar's ActiveElemen tvalue
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            // Resolves the element as a calendar, then reads the property from the live page.
            RadCalendarHtmlControl radCalendarControl = ControlElement.As<RadCalendarHtmlControl>();
            
            // This local shadows the constructor's meaning of value: here it is the actual page
            // state.
            bool value = radCalendarControl.UseRowHeadersAsSelectors;
            // Is means the property must be true; IsNot means it must be false.
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is;

            // Compare
            if (value != expectedValue)
            {
                // If there is a difference we want to throw an exception.
                // VerificationException will record the verification that failed
                string message = "RadCalendar: UseRowHeadersAsSelectors verification failed";
                // The expected and actual values are passed as "True" or "False" strings for the
                // failure record.
                throw new VerificationException(
                  targetBrowser, this, message, expectedValue.ToString(), value.ToString());
            }
        }

        /// <summary>
        /// Generates code with the same failure message and property name that Verify uses, so both
        /// report failures the same way.
        /// </summary>
        public override void ToCode()
        {
            // Make sure to call this
            base.ToCode();

            // The message used when the verification fails
            string message = "RadCalendar: UseRowHeadersAsSelectors verification failed";

            // Call the ToCode method on the RadControlVerification class
            // which will ad the element locator constructor, etc.
            ToCode(message, typeof(RadCalendarHtmlControl), "UseRowHeadersAsSelectors", IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
