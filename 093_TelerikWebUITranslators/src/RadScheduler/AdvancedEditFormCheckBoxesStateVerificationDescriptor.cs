using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using System.ComponentModel;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    [Serializable]
    [DataContract(Name = "AdvancedEditFormCheckBoxesStateVerificationDescriptor")]
    public class AdvancedEditFormCheckBoxesStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Chooses which advanced form checkbox Verify reads and which property ToCode writes into
        /// the generated code.
        /// </summary>
        private AdvancedEditFormCheckBoxType checkBoxType;

        /// <summary>
        /// "AdvancedForm" is passed as the control name for the scheduler element.
        /// </summary>
        public AdvancedEditFormCheckBoxesStateVerificationDescriptor(Element scheduler, AdvancedEditFormCheckBoxType type, bool value) :
            base("AdvancedForm", scheduler) 
        {
            // value is the expected checked state, stored as Is or IsNot.
            IsOrIsNot = (value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            checkBoxType = type;
            // Important to include this or you will get unkown custom class type errors
            // at runtime from the RadControlException class
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));
        }

        /// <summary>
        /// Default constructor used for serialization. Please do not remove.
        /// </summary>
        public AdvancedEditFormCheckBoxesStateVerificationDescriptor() { }

        #region Properties
        /// <summary>
        /// Gets or sets the advanced edit form checkbox type to verify.
        /// </summary>
        [Description("Gets or sets the advanced edit form checkbox type to verify.")] 
        [ReadOnly(true)]
        [Category("Behavior")]
        [DataMember]
        public AdvancedEditFormCheckBoxType CheckBoxType { get { return checkBoxType; } set { checkBoxType = value; OnPropertyChanged("Type"); } }

        #endregion

        #region Descriptions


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
                // Example: "checkbox 'AllDay' is checked".
                return string.Format("checkbox '{0}' {1} checked", checkBoxType, (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"));
            }
        }

        #region QuickTasks

        /// <summary>
        /// This method tells the QuickTasks functionality on this element on
        /// what tasks this element supports.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // One quick task per checkbox type, so each can be offered on its own.
            return new IQuickTask[] { new AllDayCheckBoxQuickTask(),
            new RecurrenceCheckBoxQuickTask()
            };
        }

        #endregion QuickTasks

        #region Verification

        /// <summary>
        /// Compare the current ActiveBrowser RadScheduler advanced form checkbox state
        /// to this object
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            RadSchedulerHtmlControl radSchedulerControl = ControlElement.As<RadSchedulerHtmlControl>();

            // An unlisted checkbox type leaves this false.
            bool radSchedulerProperty = false;

            // Must cover the same types as the switch in ToCode.
            switch (checkBoxType)
            {
                case AdvancedEditFormCheckBoxType.AllDay:
                    radSchedulerProperty = radSchedulerControl.AdvancedFormAllDayCheckBoxChecked;
                    break;
                case AdvancedEditFormCheckBoxType.Recurrence:
                    radSchedulerProperty = radSchedulerControl.AdvancedFormRecurrenceCheckBoxChecked;
                    break;
            }
            
            // Is means the box must be checked; IsNot means unchecked.
            bool expectedValue = (IsOrIsNot== SimpleBooleanLogic.Is);
            
            // Compare
            if (radSchedulerProperty != expectedValue)
            {
                // If there is a difference we want to throw an exception.
                // VerificationException will record the verification that failed
                
                string message = "Scheduler advanced form checkbox verification failed";
                // The shared message does not say which checkbox failed; the descriptor passed
                // along identifies it.
                throw new VerificationException(
                   targetBrowser, this, message,
                   expectedValue.ToString(), radSchedulerProperty.ToString());
            }
        }

        #endregion
        
        #region GetCode

        public override void ToCode()
        {
            // Make sure to call this
            base.ToCode();

            // The message used when the verification fails
            string message = "Scheduler advanced form checkbox verification failed";
            
            // An unlisted type leaves this empty, so ToCode writes a property name of "".
            string property = string.Empty;
            // Must map each type to the same property that Verify reads.
            switch (checkBoxType)
            {
                case AdvancedEditFormCheckBoxType.AllDay:
                    property = "AdvancedFormAllDayCheckBoxChecked";
                    break;
                case AdvancedEditFormCheckBoxType.Recurrence:
                    property = "AdvancedFormRecurrenceCheckBoxChecked";
                    break;
            }
            // Call the ToCode method on the RadControlVerification class
            // which will ad the element locator constructor, etc.
            ToCode(message, typeof(RadSchedulerHtmlControl), property,
               IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion GetCode

        #endregion
    }
}
