using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using System.Security.Permissions;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Represents a scheduler is the advance editing form open test descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AdvancedEditFormVisibleVerificationDescriptor")]
	public class AdvancedEditFormVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedEditFormVisibleVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="scheduler">
        /// The <see cref="Element"/> object that will be the link of the current control being wrapped.
        /// </param>
        /// <param name="value">The visibility status to verify for</param> 
        public AdvancedEditFormVisibleVerificationDescriptor(Element scheduler, bool value)
            : base("AdvancedForm", scheduler)
        {
            // The expected visibility is stored only in IsOrIsNot.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));
        }

        /// <summary>
        /// Parameterless constructor used when the descriptor is deserialized.
        /// </summary>
        public AdvancedEditFormVisibleVerificationDescriptor() { }

        #region AutomationDescriptor members

        /// <summary>
        /// Returns the editable descriptor description.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("{0} visible", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        #endregion

        #region IQuickTaskProvider members

        /// <summary>
        /// Gets the IQuickTasks defined for the element.
        /// </summary>
        /// <returns>An array of the IQuickTasks defined for the element.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AdvancedFormQuickTask() };
        }

        #endregion

        #region IVerifiation members

        /// <summary>
        /// Execute verification extension logic.
        /// <remarks>
        /// A filure to verify should throw a VerificationException.
        /// </remarks>
        /// </summary>
        /// <param name="targetBrowser">The target browser on which the verification is executed.</param>
        /// <exception cref="VerificationException">The exception that is thrown when a value could not be verified.</exception>
        public override void Verify(Browser targetBrowser)
        {
            RadSchedulerHtmlControl scheduler = ControlElement.As<RadSchedulerHtmlControl>();
            bool actual = scheduler.AdvancedFormVisible;
            // Is expects the advanced form to be visible, IsNot expects it hidden.
            bool expect = IsOrIsNot == SimpleBooleanLogic.Is;

            if (actual != expect)
            {
                string message = string.Format("Scheduler advanced form verification failed");
                throw new VerificationException(targetBrowser, this, message, expect.ToString(), actual.ToString());
            }
        }

        #endregion
        #region IDataDriven

        public override void ToCode()
        {
            base.ToCode();

            string message = "Scheduler advanced form verification failed";
            // Generated code checks AdvancedFormVisible with the same sense as Verify.
            this.ToCode(message, typeof(RadSchedulerHtmlControl), "AdvancedFormVisible", IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
